/*
 * Caches the renderer in Awake, then tints its first material a random color in Start.
 */
using UnityEngine;

public class FG_Car_Color : MonoBehaviour {
	
	public static int[] colored;

	Renderer carRenderer;

	public Color[] colors;


	void Awake(){
		carRenderer = gameObject.GetComponent<Renderer>();
	}


	// Use this for initialization
	void Start () {
		carRenderer.materials[0].color = colors[Random.Range(0,15)];
	}
}
