/*
 * Computes the screen width in world units by scaling a fixed height of 1024 by the aspect ratio.
 */
using UnityEngine;

public class CoordinatesManager : MonoBehaviour
{
   void Start()
   {

   }
    private Vector2 getCornerCoordinates(string side, string direction)
    {
        float posX = 0;
        float posY = 0;

        return new Vector2(posX, posY);
    }
    public static float getUnityScreenWidth()
    {
		return 1024f * Screen.width / Screen.height;
    }
	void Update ()
	{

	}
}
