/*
 * Tests each script with xUnit against the stub engine by building objects, sending them messages
 * frame by frame and checking the results. The scripts and the stub hold static state, so each
 * test starts from an empty scene and 0.1 s frames, and any test that changes a static value
 * restores it. A test reads the scripts' results from fields, from the materials and transform
 * rotations, and from the console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static FG_Car_Input;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	/// <summary>
	/// Fifteen distinct reds (r from 1 to 15), so finding a slot's colour among them shows that the
	/// slot was painted from the array.
	/// </summary>
	static readonly Color[] colors = Enumerable.Range(1, 15).Select(i => new Color(i, 0, 0)).ToArray();

	/// <summary>
	/// xUnit builds a new instance for every test, so this empties the scene and resets the frame
	/// time before each one.
	/// </summary>
	public ScriptTests()
	{
		Application.LoadLevel(0);
		Time.deltaTime = 0.1f;
	}

	/// <summary>
	/// Sends the message once per frame and returns the object so calls can be chained.
	/// </summary>
	static GameObject Run(GameObject o, string message, int frames = 1)
	{
		while (frames-- > 0)
			o.SendMessage(message);
		return o;
	}

	/// <summary>
	/// Builds one object with the given scripts and sends it Awake and then Start, once each.
	/// </summary>
	static GameObject Started(params Type[] types) => Run(Run(new GameObject("O", types), "Awake"), "Start");

	[Fact]
	public void LoaderLoadsRedirectId()
	{
		Started(typeof(FG_Nordanor));
		Assert.Equal(1, Application.loadedLevel);
		FG_Nordanor.redirect_id = 2;
		Started(typeof(FG_Nordanor));
		// Put back before the assert, so a failing assert still leaves the static value restored
		// for the other tests.
		FG_Nordanor.redirect_id = 1;
		Assert.Equal(2, Application.loadedLevel);
	}

	[Theory]
	[InlineData(typeof(FG_Car_Color), "Car", 0)]
	[InlineData(typeof(FG_Random_Bodycolor), "o_body", 0)]
	[InlineData(typeof(FG_Random_Bodycolor), "o_body_2", 3)]
	public void PaintGoesToSlot(Type script, string name, int slot)
	{
		GameObject o = new GameObject(name, typeof(MeshRenderer), script);
		Material[] materials = { new Material(), new Material(), new Material(), new Material() };
		o.GetComponent<MeshRenderer>().materials = materials;
		((dynamic)o.GetComponent<MonoBehaviour>()).colors = colors;
		Run(Run(o, "Awake"), "Start");
		// The object's name decides the slot: Car and o_body paint slot 0, o_body_2 paints slot 3.
		Assert.Contains(materials[slot].color, colors);
	}

	[Fact]
	public void RotatorTurnsWhileDraggedThenEasesBack()
	{
		FG_Object_Rotator.speed = 0.25f;
		Transform car = Run(Started(typeof(FG_Object_Rotator)), "OnMouseDown").transform;
		Quaternion start = car.rotation;
		// The mouse moves 30 pixels right after OnMouseDown.
		Input.mousePosition = new Vector3(30, 20, 0);
		Run(car.gameObject, "Update");
		// A 30-pixel move right is expected to give a 10-degree turn the other way about y.
		Assert.Equal(start * Quaternion.Euler(0, -10, 0), car.rotation);
		// Each frame of dragging lowers speed by deltaTime / 60: 0.25 − 0.1 / 60 ≈ 0.24833.
		Assert.Equal(0.25f - 0.1f / 60, FG_Object_Rotator.speed, 6);
		// After release, one frame should slerp toward 322 degrees about y, by 0.1 × speed.
		Quaternion eased = Quaternion.Slerp(car.rotation, Quaternion.Euler(0, 322, 0), 0.1f * FG_Object_Rotator.speed);
		Run(Run(car.gameObject, "OnMouseUp"), "Update");
		Assert.Equal(eased, car.rotation);
	}

	[Theory]
	[InlineData(InputTypes.Desktop, 2f, 0.6f, 1f, 0.6f, 0f)]
	[InlineData(InputTypes.Desktop, -0.3f, -2f, -0.3f, 0f, 1f)]
	[InlineData(InputTypes.Mobile, 0f, 0f, -0.5f, 0.5f, 0.2f)]
	public void InputDrivesController(InputTypes type, float horizontal, float vertical, float steer, float motor, float brake)
	{
		Input.axes["Horizontal"] = horizontal;
		Input.axes["Vertical"] = vertical;
		new GameObject("Button_Accelerate", typeof(FG_UIButton)).GetComponent<FG_UIButton>().inputValue = 0.5f;
		new GameObject("Button_Brake", typeof(FG_UIButton)).GetComponent<FG_UIButton>().inputValue = 0.2f;
		// The wheel angle is set to 250; only the Mobile row reads it, expecting steer −0.5.
		FG_Steering_Wheel.wheelAngle = 250;
		GameObject car = Started(typeof(FG_Car_Controller), typeof(FG_Car_Input));
		car.GetComponent<FG_Car_Input>().inputType = type;
		// Desktop rows: Horizontal 2 clamps to steer 1; Vertical 0.6 gives motor 0.6; Vertical −2
		// gives no motor and full brake. The Mobile row takes motor 0.5 and brake 0.2 from the
		// buttons.
		FG_Car_Controller c = Run(car, "Update").GetComponent<FG_Car_Controller>();
		Assert.Equal((steer, motor, brake), (c.steerInput, c.motorInput, c.brakeInput));
	}

	[Fact]
	public void ButtonTiltsAndRampsWithinZeroToOne()
	{
		GameObject o = new GameObject("B", typeof(RectTransform), typeof(FG_UIButton));
		FG_UIButton button = o.GetComponent<FG_UIButton>();
		button.OnPointerDown(null);
		// Pressing sets the flag and tilts the button 35 degrees about x at once, with no Update
		// needed.
		Assert.Equal((true, Quaternion.Euler(35, 0, 0)), (button.buttonPressed, o.transform.rotation));
		Run(o, "Update");
		// One 0.1 s frame raises the input to 0.15; ten more frames hold it at the top value of 1.
		Assert.Equal(0.15f, button.inputValue, 5);
		Run(o, "Update", 10);
		Assert.Equal(1f, button.inputValue);
		button.OnPointerUp(null);
		Assert.Equal((false, Quaternion.identity), (button.buttonPressed, o.transform.rotation));
		// After release, seven frames bring the input back down to 0 and hold it there.
		Run(o, "Update", 7);
		Assert.Equal(0f, button.inputValue);
	}

	// At 800x480 the wheel's centre is at (130, 120) in touch space, or (670, 120) in control mode 1.
	static float Touch(GameObject wheel, float x, float y, TouchPhase phase = TouchPhase.Moved)
	{
		// The touch lasts exactly one Update and is then cleared, so later frames see no touch.
		Input.touches = new[] { new Touch(0, new(x, y), phase) };
		Run(wheel, "Update");
		Input.touches = new Touch[0];
		return FG_Steering_Wheel.wheelAngle;
	}

	[Fact]
	public void WheelTurnsWhileHeldAndReturnsWhenLetGo()
	{
		GameObject wheel = Started(typeof(FG_Steering_Wheel));
		Touch(wheel, 130, 200, TouchPhase.Began);
		// Grabbed 80 px below the centre and dragged 80 px right of it: a quarter turn, read as
		// −90.
		Assert.Equal(-90, Touch(wheel, 210, 120), 3);
		// Within 20 pixels of the centre it does not turn; then, let go, it returns at 320 a second.
		Assert.Equal(-90, Touch(wheel, 140, 125, TouchPhase.Ended), 3);
		// Once let go, one 0.1 s frame returns it by 32 degrees: −90 + 32 = −58.
		Assert.Equal(-58, Touch(wheel, 0, 0), 3);
		FG_Steering_Wheel.wheelAngle = 10;
		// From 10, the 32-degree return stops at 0 and does not overshoot.
		Assert.Equal(0, Touch(wheel, 0, 0));
		wheel.GetComponent<FG_Steering_Wheel>().maximumAngle = 60;
		Touch(wheel, 130, 200, TouchPhase.Began);
		// A quarter turn the other way would be +90, but the angle is clamped at the new maximum
		// of 60.
		Assert.Equal(60, Touch(wheel, 50, 120, TouchPhase.Ended));
		FG_UIFunctions.control_mode = 1;
		Run(wheel, "Start");
		FG_UIFunctions.control_mode = 0;
		Touch(wheel, 130, 200, TouchPhase.Began);
		// In control mode 1 the centre moves to (670, 120), so touches around the old centre no
		// longer grab the wheel and it keeps returning to 0.
		Assert.Equal(0, Touch(wheel, 210, 120));
		Touch(wheel, 670, 200, TouchPhase.Began);
		// The same quarter turn about the new centre reaches −90 and clamps at −60.
		Assert.Equal(-60, Touch(wheel, 750, 120));
		wheel.GetComponent<FG_Steering_Wheel>().wheelTexture = new Texture2D { name = "wheel" };
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run(wheel, "OnGUI");
		FG_Steering_Wheel.hide = true;
		Run(wheel, "OnGUI");
		// Only the first OnGUI draws: the wheel is a 220 × 220 square at (560, 250), and hide
		// stops the second draw.
		Assert.Equal("DrawTexture wheel at (x:560, y:250, width:220, height:220) turned 60 degrees\n", output.ToString());
	}
}
