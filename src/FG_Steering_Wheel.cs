/*
 * Draws an on-screen steering wheel and turns a touch drag into the static wheelAngle, clamped to
 * plus or minus maximumAngle. Start sizes the wheel for an 800-pixel-wide reference and puts it at
 * the bottom left, or bottom right when control_mode is 1. Update follows the finger that grabbed
 * the wheel, or looks for a new touch on it and eases the angle back toward zero. OnGUI draws the
 * texture rotated by that angle.
 */
using UnityEngine;

public class FG_Steering_Wheel : MonoBehaviour {
	
	public Texture2D wheelTexture;
	public float maximumAngle = 500;
	public static float wheelAngle;
	public float wheelSize = 220;
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 320;
	
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	private int touchId = -1;
	
	public static bool hide;
	
	void Start(){
		hide = false;
		// Scales from the 800-pixel reference width, so 220 becomes 440 on a 1600-pixel-wide
		// screen.
		wheelSize = wheelSize * Screen.width/800;
		wheelSizeCon = wheelSize;
		
		wheelBeingHeld = false;
		wheelPosition = new Rect(20*Screen.width/800, Screen.height - wheelSize - 10*Screen.width/800, wheelSize, wheelSize);
		
		if (FG_UIFunctions.control_mode == 1) {
			wheelPosition = new Rect (Screen.width - wheelSize - 20*Screen.width/800, Screen.height - wheelSize - 10*Screen.width/800, wheelSize, wheelSize);
		}
	
		// The y value is flipped to match touch positions, which count up from the bottom; the GUI
		// rect counts down from the top.
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
		wheelAngle = 0;
	}
	
	public static float wheelSizeCon = 0;
	
	void Update(){
		if(wheelBeingHeld){
			Vector2 currentTouch = Vector2.zero;
			foreach (Touch touch in Input.touches) {
				if(touch.fingerId == touchId){
					currentTouch = touch.position;
					if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended){
						wheelBeingHeld = false;
					}
				}

			}
			// Vector2.Angle has no sign (0 to 180), so the next lines choose the sign from which
			// side of the centre the touch is on.
			float currentAngle = Vector2.Angle(Vector2.up, currentTouch - wheelCenter);
			// Touches within 20 pixels of the centre are ignored, since the angle jumps sharply
			// there.
			if(Vector2.Distance(currentTouch, wheelCenter) > 20){
				if(currentTouch.x > wheelCenter.x){
					wheelAngle -= (currentAngle - wheelTempAngle);
				}else{
					wheelAngle += (currentAngle - wheelTempAngle);
				}

			}
			if(wheelAngle > maximumAngle){
				wheelAngle = maximumAngle;
			}else if(wheelAngle < -maximumAngle){
				wheelAngle = -maximumAngle;
			}
			wheelTempAngle = currentAngle;

		}else{
			foreach (Touch touch in Input.touches){
				if(touch.phase == TouchPhase.Began){
					// Flips the touch y into GUI coordinates before testing the rect.
					if(wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))){
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;

					}
				}
			}
			if(!Mathf.Approximately(0.0f, wheelAngle)){
				float deltaAngle = wheelFreeSpeed * Time.deltaTime;
				// Snaps to zero rather than overshooting: at 320 degrees per second and 0.02 s,
				// the 6.4 step passes a 5-degree angle.
				if(Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle)){
					wheelAngle = 0;
					return;
				}else if(wheelAngle > 0){
					wheelAngle -= deltaAngle;
				}else{
					wheelAngle += deltaAngle;
				}

			}

		}

	}
	
	void OnGUI(){
		if (hide == false) {
			Matrix4x4 currentMatrix = GUI.matrix;
			GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);
			GUI.DrawTexture(wheelPosition, wheelTexture);
			// Restores the matrix so later GUI drawing is not rotated.
			GUI.matrix = currentMatrix;
		}
	
	}
	
}
