using UnityEngine;

public class FG_Car_Controller : MonoBehaviour {

	// Written each frame by FG_Car_Input.
	public float steerInput;
	public float motorInput;
	public float brakeInput;
}
