// Stand-in for 2D Toolkit's tk2dCameraAnchor (only what the game's scripts call): keeps its object at a point of its camera's view.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
	public Camera AnchorCamera;
	public tk2dBaseSprite.Anchor AnchorPoint = tk2dBaseSprite.Anchor.UpperCenter;

	void Start()
	{
		Place();
	}

	void Update()
	{
		Place();
	}

	// Column and row of the anchor (-1, 0, 1) times the half width and half height of the orthographic view; z is kept.
	void Place()
	{
		Camera cam = AnchorCamera != null ? AnchorCamera : Camera.main;
		if (cam == null)
		{
			return;
		}
		int a = (int)AnchorPoint;
		float halfHeight = cam.orthographicSize;
		float halfWidth = halfHeight * Screen.width / Screen.height;
		Vector3 c = cam.transform.position;
		transform.position = new Vector3(c.x + (a % 3 - 1) * halfWidth, c.y + (a / 3 - 1) * halfHeight, transform.position.z);
	}
}
