/*
 * Dragging spins the object about its vertical axis; otherwise it eases back toward a default yaw,
 * at a rate that decays over time.
 */
using UnityEngine;

public class FG_Object_Rotator : MonoBehaviour {

	
	private float _sensitivity;
	private Vector3 _mouseReference;
	private Vector3 _mouseOffset;
	private Vector3 _rotation;
	private bool _isRotating;

	public static float speed = 0.25f;
	public static float default_rotation = 322f;
	
	void Start () 
	{
		_sensitivity = 0.2f;
		_rotation = Vector3.zero;

		StartAngle ();
	}
	
	void Update()
	{
		if(!_isRotating) {
			StartAngle ();
		}
		// Horizontal and vertical mouse movement are summed into yaw, so moving 10 pixels right
		// and 5 up turns -3 degrees.
		if (_isRotating)
		{
			// offset
			_mouseOffset = (Input.mousePosition - _mouseReference);
			
			// apply rotation
			_rotation.y = -(_mouseOffset.x + _mouseOffset.y) * _sensitivity;
			
			// rotate
			transform.Rotate(_rotation);
			
			// store mouse
			_mouseReference = Input.mousePosition;
		}

		// The static speed drops by 1/60 per second while non-negative, fading from 0.25 over
		// about 15 seconds.
		if(speed >= 0)
			speed -= Time.deltaTime/60;
	}

	void StartAngle () 
	{
		Quaternion defaultAngle = Quaternion.Euler (0, default_rotation, 0);
		transform.rotation = Quaternion.Slerp(transform.rotation, defaultAngle, Time.deltaTime * speed);
	}
	
	void OnMouseDown()
	{
		// rotating flag
		_isRotating = true;
		
		// store mouse
		_mouseReference = Input.mousePosition;
	}
	
	void OnMouseUp()
	{
		// rotating flag
		_isRotating = false;
	}
}
