// Plays the engine's part: builds the scenes' objects and sends their messages, with scripted input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

Time.deltaTime = 0.1f;
// Send walks this array, so only the objects in it get messages; it is replaced by the car scene
// further down.
GameObject[] scene = { new GameObject("Loader", typeof(FG_Nordanor)) };
Send("Start");
Console.WriteLine($"Level {Application.loadedLevel} loaded");

// Fifteen colours from blue to red: i = 0 gives (0, 0, 1), i = 7 gives (0.5, 0, 0.5), i = 14 gives
// (1, 0, 0).
Color[] colors = Enumerable.Range(0, 15).Select(i => new Color(i / 14f, 0, 1 - i / 14f)).ToArray();
GameObject car = new GameObject("Car", typeof(MeshRenderer), typeof(FG_Car_Color), typeof(FG_Car_Controller), typeof(FG_Car_Input));
GameObject body = new GameObject("o_body_2", typeof(MeshRenderer), typeof(FG_Random_Bodycolor));
car.GetComponent<MeshRenderer>().materials = new[] { new Material() };
// The body gets four materials because a body named o_body_2 is painted in slot 3, which is the
// slot printed below; the car is painted in slot 0.
body.GetComponent<MeshRenderer>().materials = new[] { new Material(), new Material(), new Material(), new Material() };
car.GetComponent<FG_Car_Color>().colors = body.GetComponent<FG_Random_Bodycolor>().colors = colors;
// Mobile makes the controller take its inputs from the steering wheel and the on-screen buttons,
// not from the axes.
car.GetComponent<FG_Car_Input>().inputType = FG_Car_Input.InputTypes.Mobile;
FG_UIButton accelerate = new GameObject("Button_Accelerate", typeof(RectTransform), typeof(FG_UIButton)).GetComponent<FG_UIButton>();
GameObject wheel = new GameObject("Wheel", typeof(FG_Steering_Wheel));
wheel.GetComponent<FG_Steering_Wheel>().wheelTexture = new Texture2D { name = "blank wheel" };
GameObject showroom = new GameObject("Showroom_Car", typeof(FG_Object_Rotator));
// The loader is left out of this list, so it gets none of the messages that follow.
scene = new[] { accelerate.gameObject, new GameObject("Button_Brake", typeof(RectTransform), typeof(FG_UIButton)), wheel, car, showroom, body };
// Every object gets Awake before any gets Start, as the engine orders them.
Send("Awake");
Send("Start");
Console.WriteLine($"Car {car.GetComponent<MeshRenderer>().materials[0].color}, body {body.GetComponent<MeshRenderer>().materials[3].color}");

// The wheel's centre is at (130, 120) in touch space.
Step("Wheel grabbed and turned right", 1, new Touch(0, new(130, 200), TouchPhase.Began), new Touch(0, new(210, 120), TouchPhase.Moved));
// One frame with the Ended touch, then one frame with no touch, for 0.2 s in all.
Step("Wheel let go, 0.2 s on", 2, new Touch(0, new(210, 120), TouchPhase.Ended));
// Pointer events are called directly because no event system runs here.
accelerate.OnPointerDown(new PointerEventData());
Step("Accelerate held 0.5 s", 5);
accelerate.OnPointerUp(new PointerEventData());
Step("Accelerate released 0.4 s", 4);
showroom.SendMessage("OnMouseDown");
// The drag is a single 50-pixel move of the mouse on the next frame, taken after OnMouseDown.
Input.mousePosition = new Vector3(50, 0, 0);
Step("Showroom car dragged 50 px", 1);
showroom.SendMessage("OnMouseUp");
Step("Showroom car released 0.5 s", 5);
// Desktop switches the car to the Horizontal and Vertical axes set below.
car.GetComponent<FG_Car_Input>().inputType = FG_Car_Input.InputTypes.Desktop;
Input.axes["Horizontal"] = -0.4f;
Input.axes["Vertical"] = -0.7f;
Step("Desktop, Horizontal -0.4, Vertical -0.7", 1);

// Messages go to the objects in array order.
void Send(string message)
{
	foreach (GameObject o in scene)
		o.SendMessage(message);
}

// A frame for each touch given, then the rest with none.
void Step(string step, int frames, params Touch[] touches)
{
	// Runs the larger of frames and the number of touches: the first step asks for 1 frame with 2
	// touches, so it runs 2 frames.
	for (int i = 0; i < frames || i < touches.Length; i++)
	{
		// The i-th touch alone, or an empty array once the touches run out.
		Input.touches = touches.Skip(i).Take(1).ToArray();
		Send("Update");
		// OnGUI goes only to the wheel, after every object's Update in the same frame.
		wheel.SendMessage("OnGUI");
	}
	FG_Car_Controller c = car.GetComponent<FG_Car_Controller>();
	Quaternion r = showroom.transform.rotation;
	// For a turn about y alone, y = sin(θ/2) and w = cos(θ/2), so 2·atan2(y, w) gives θ in
	// radians; dividing by Deg2Rad gives degrees.
	Console.WriteLine($"{step}: wheel {FG_Steering_Wheel.wheelAngle:0.##}, steer {c.steerInput:0.###}, motor {c.motorInput:0.###}, "
		+ $"brake {c.brakeInput:0.###}, showroom car at {2 * MathF.Atan2(r.y, r.w) / Mathf.Deg2Rad:0.##} degrees about y");
}
