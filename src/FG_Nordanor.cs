/*
 * Immediately loads the scene at build index redirect_id when started.
 */
using UnityEngine;

public class FG_Nordanor : MonoBehaviour {

	public static int redirect_id = 1;

	 void Start () {

		Application.LoadLevel (redirect_id);
	
	}
}
