/*
 * Picks one random color from colors at start and applies it to a body material.
 */
using UnityEngine;

public class FG_Random_Bodycolor : MonoBehaviour {

	public Color[] colors;

	// Use this for initialization
	void Start () {
		Random_Color();
	}

	void Random_Color()
	{
		int ri = Random.Range(0,colors.Length);

		// An object named o_body_2 gets the color on material 3 instead of material 0.
		if(!gameObject.name.Equals("o_body_2"))
		GetComponent<MeshRenderer>().materials[0].color = colors[ri];
		else
		GetComponent<MeshRenderer>().materials[3].color = colors[ri];
	}
}
