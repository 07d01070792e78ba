using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen joystick. While it is dragged, OUTPUT_POS is the pointer's offset from its centre over
/// RADIUS, capped at the rim.
/// </summary>
public class TJoyStick : MonoBehaviour {
	public static bool IS_USING_TJOYSTICK = false;
	public static Vector2 OUTPUT_POS = Vector2.zero;
	public float RADIUS = 100;

	public void OnDrag(BaseEventData eventData)
	{
		Vector2 offset = (eventData as PointerEventData).position - (Vector2)transform.position;
		OUTPUT_POS = offset / Mathf.Max(RADIUS, offset.magnitude);
		IS_USING_TJOYSTICK = true;
	}

	public void OnEndDrag(BaseEventData eventData)
	{
		OUTPUT_POS = Vector2.zero;
		IS_USING_TJOYSTICK = false;
	}
}
