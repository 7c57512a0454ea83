/*
 * Lays out menu objects to fit the screen width when the scene starts. Start pins two buttons to
 * the bottom corners, stretches two backgrounds horizontally and moves two figures to
 * quarter-width points. The static setObjPosition overloads are public so other scripts can reuse
 * the edge placement. Objects are looked up by name, so each named object must exist in the scene.
 */
using UnityEngine;

public class ScreenInterfaceManager : MonoBehaviour
{
	private float x = Screen.width * 600f / Screen.height / 2f;

	// Use this for initialization
	void Start()
	{
		setObjPosition ("parentCloseButton", Properties.sideLeft, Properties.directionBottom, 0);
		setObjPosition ("parentOptionButton", Properties.sideRight, Properties.directionBottom, 0);

		setObjXScale ("background", 573);
		setObjXScale ("menuBox", 580);
		
		setObjLocalXPosition ("menInHat", -CoordinatesManager.getUnityScreenWidth () / 4);
		setObjLocalXPosition ("menInRed", CoordinatesManager.getUnityScreenWidth () / 4);
		
	}
	
	/// <summary>
	/// x becomes minus or plus half the screen width, or 0, and y plus or minus
	/// Properties.cameraSize, or 0; an unmatched side or direction leaves that axis at 0, and z
	/// stays 0.
	/// </summary>
	public static void setObjPosition(string objName, string side, string direction)
	{
		Vector3 position = new Vector3 (0, 0, 0);
		if (side.Equals (Properties.sideLeft)) {
			position.x =  -CoordinatesManager.getUnityScreenWidth () / 2;
		} else if (side.Equals (Properties.sideRight)) {
			position.x = CoordinatesManager.getUnityScreenWidth () / 2;
		} else if (side.Equals (Properties.sideCenter)) {
			position.x = 0;
		}
		
		if (direction.Equals (Properties.directionTop)) {
			position.y = Properties.cameraSize;
		} else if (direction.Equals (Properties.directionBottom)) {
			position.y = -Properties.cameraSize;
		} else if (direction.Equals (Properties.directionCenter)) {
			position.y = 0;
		}
		CallController.find (objName).transform.position = position;
	}
	
	
	//Z - Coordinate!!!
	
	public static void setObjPosition(string objName, string side, string direction, float z)
	{
		Vector3 position = new Vector3 (0, 0, 0);
		if (side.Equals (Properties.sideLeft)) {
			position.x =  -CoordinatesManager.getUnityScreenWidth () / 2;
		} else if (side.Equals (Properties.sideRight)) {
			position.x = CoordinatesManager.getUnityScreenWidth () / 2;
		} else if (side.Equals (Properties.sideCenter)) {
			position.x = 0;
		}
		
		if (direction.Equals (Properties.directionTop)) {
			position.y = Properties.cameraSize;
		} else if (direction.Equals (Properties.directionBottom)) {
			position.y = -Properties.cameraSize;
		} else if (direction.Equals (Properties.directionCenter)) {
			position.y = 0;
		}
		// This is the only difference from the three-argument overload: the caller's z replaces 0.
		position.z = z;
		CallController.find (objName).transform.position = position;
	}
	
	/// <summary>
	/// Replaces only x of the local position, keeping y and z.
	/// </summary>
	private void setObjLocalXPosition(string objName, float x)
	{
		Vector3 position = CallController.find (objName).transform.localPosition;
		position.x = x;
		CallController.find (objName).transform.localPosition = position;
	}
	
	private void setObjXScale(string objName, float baseWidth)
	{
		Vector3 scale = GameObject.Find ("" + objName).transform.localScale;		
		// Width ratio: if getUnityScreenWidth returns 1146 and baseWidth is 573, scale.x becomes
		// 2; y and z keep their values.
		scale.x = CoordinatesManager.getUnityScreenWidth () / baseWidth;
		GameObject.Find ("" + objName).transform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
