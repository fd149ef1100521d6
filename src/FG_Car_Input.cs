/*
 * Each frame, turns either keyboard axes or on-screen buttons plus a steering wheel into steer,
 * motor and brake values on the car controller, chosen by inputType.
 */
using UnityEngine;
using System;

public class FG_Car_Input : MonoBehaviour 
{
	private FG_Car_Controller car_controller;

	public FG_UIButton	accelerate;
	public FG_UIButton	brake;

	public InputTypes   inputType; 

	// Type of inputs 
	public enum InputTypes 
	{
		Desktop,
		Mobile
	};

	// Use this for initialization
	void Start () 
	{
		car_controller = GetComponent<FG_Car_Controller>();
		FindUI();
	}

	void FindUI()
	{
		// Buttons are looked up by name only when some FG_UIButton exists in the scene; otherwise
		// the inspector values stay.
		if(FindObjectOfType(typeof(FG_UIButton)))
		{
			accelerate = GameObject.Find ("Button_Accelerate").GetComponent<FG_UIButton>();
			brake = GameObject.Find("Button_Brake").GetComponent<FG_UIButton>();
		}

	}

	void Update ()
	{
		switch (inputType) 
		{
			case InputTypes.Desktop:
				DesktopControl(); 
				break;
			case InputTypes.Mobile: 
				MobileControl();
				break;
		}
	}

	void DesktopControl() {

		car_controller.steerInput = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
		// The vertical axis is split: positive values drive the motor and negative values brake,
		// each clamped to 0..1, so -0.6 gives motor 0 and brake 0.6.
		car_controller.motorInput = Mathf.Clamp01(Input.GetAxis("Vertical"));
		car_controller.brakeInput = Mathf.Clamp01(-Input.GetAxis("Vertical"));
	}
	

	void MobileControl() 
	{
		car_controller.motorInput = accelerate.inputValue;
		car_controller.brakeInput = brake.inputValue;
		// The wheel angle is negated and divided by 500, so 250 gives steer -0.5; no clamp is
		// applied.
		car_controller.steerInput = -FG_Steering_Wheel.wheelAngle / 500;		 
	}
}
