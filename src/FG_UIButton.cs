/*
 * Turns pointer presses on this UI element into a value that ramps toward 1 while held and back
 * toward 0 when released, tilting the element while pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FG_UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float inputValue;
	public bool buttonPressed;
	/// <summary>
	/// Rate per second, so at 1.5 a full 0-to-1 ramp takes about 0.67 seconds.
	/// </summary>
	public float inputSensitivity = 1.5f;

	public void OnPointerDown(PointerEventData eventData)
	{
		buttonPressed = true;
		GetComponent<RectTransform> ().eulerAngles = new Vector3 (35, 0, 0);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		buttonPressed = false;
		GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
	}

	void Update()
	{
		if (buttonPressed)
		{
			inputValue += Time.deltaTime * inputSensitivity;
		} else {
			inputValue -= Time.deltaTime * inputSensitivity;
		}
			
		// Clamping stops the value from building up beyond 0 or 1 while idle or held.
		inputValue = Mathf.Clamp(inputValue, 0f, 1f);
	}

}
