using UnityEngine;

public class FG_UIFunctions : MonoBehaviour {

	// 0 puts the steering wheel bottom-left, 1 bottom-right.
	public static int control_mode;
}
