/*
 * Static settings: side and direction strings passed to ScreenInterfaceManager.setObjPosition, a
 * test cube name, a cube z value that stays zero until set, and a camera size of 512.
 */
using UnityEngine;

public class Properties : MonoBehaviour {

    public static string sideLeft = "left";
    public static string sideRight = "right";
    public static string sideCenter = "sideCenter";

    public static string directionTop = "top";
    public static string directionBottom = "bottom";
    public static string directionCenter = "directionCenter";

	public static string testCubeName = "Cube";
    public static float cubeZ;

    public static float cameraSize = 512;
}
