/*
 * Places the object named Sphere at screen centre through ScreenInterfaceManager and logs its
 * resulting position.
 */
using UnityEngine;

public class ScreenInterfaceManagerTest : MonoBehaviour
{
	private float x = Screen.width * 600f / Screen.height / 2f;
	// Use this for initialization
	void Start()
	{
		ScreenInterfaceManager.setObjPosition ("Sphere", Properties.sideCenter, Properties.directionCenter, 0);
		Debug.Log(GameObject.Find("Sphere").transform.position);
	}
}
