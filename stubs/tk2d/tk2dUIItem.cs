// Stand-in for 2D Toolkit's tk2dUIItem (only what the game's scripts call): a button pressed, released and clicked by touch.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;

	public bool IsPressed { get; private set; }

	void Update()
	{
		if (Input.touchCount == 0)
		{
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			if (IsUnder(touch.position))
			{
				IsPressed = true;
				if (OnDown != null) OnDown();
			}
		}
		else if (touch.phase == TouchPhase.Ended && IsPressed)
		{
			IsPressed = false;
			if (OnUp != null) OnUp();
			if (IsUnder(touch.position) && OnClick != null) OnClick();
		}
	}

	// True when the ray from the main camera through the screen point hits this object's collider first.
	bool IsUnder(Vector2 screenPosition)
	{
		Camera cam = Camera.main;
		RaycastHit hit;
		return cam != null
			&& Physics.Raycast(cam.ScreenPointToRay(new Vector3(screenPosition.x, screenPosition.y, 0f)), out hit)
			&& hit.transform.gameObject == gameObject;
	}
}
