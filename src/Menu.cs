/*
 * Static coroutines that swap between the main menu and the hero selection screen through
 * CallController and ScreenInterfaceManager. Each first plays the closing animations, waits one
 * second, then plays the opening ones and places objects. The objects of the closed screen are
 * hidden by moving them to x = -1000 rather than by deactivating them.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour {

    public static IEnumerator mainMenuToSelectHero()
    {
        CallController.playAnim("closeButton", "Close");
        CallController.playAnim("optionButton", "Close");
        CallController.playAnim("play", "PlayClose");
        // The one-second wait lets the closing animations run before the hero selection objects
        // open and are placed.
        yield return new WaitForSeconds(1);

        CallController.playAnim("people", "PlayOpen");
        CallController.playAnim("ParentPreviousButton", "PlayOpen");
        CallController.playAnim("menuBox", "PlayOpen");

        
        CallController.find("people").transform.position = new Vector3(0f,250f, -5);


        CallController.find("menuBox").transform.position = new Vector3(0f, -180, -5);

        ScreenInterfaceManager.setObjPosition("ParentPreviousButton", Properties.sideLeft, Properties.directionBottom, -10);

        removeObjectsFromCameraRendering(new string[] { "parentOptionButton", "parentCloseButton", "play" });
    }
    public static IEnumerator SelectHeroTomainMenu()
    {
        CallController.playAnim("people", "PlayClose");
        CallController.playAnim("ParentPreviousButton", "PlayClose");
        CallController.playAnim("menuBox", "PlayClose");
        yield return new WaitForSeconds(1);
        CallController.playAnim("closeButton", "Open");
        CallController.playAnim("optionButton", "Open");
        CallController.playAnim("play", "PlayOpen");
        ScreenInterfaceManager.setObjPosition("parentCloseButton", Properties.sideLeft, Properties.directionBottom);
        ScreenInterfaceManager.setObjPosition("parentOptionButton", Properties.sideRight, Properties.directionBottom);
        // Puts the play object back at the origin, undoing the off-screen move from the opposite
        // transition; the close and option parents are placed by setObjPosition instead.
        GameObject.Find("play").transform.position = new Vector3(0f, 0f, -5);
    }



    /// <summary>
    /// Each named object is moved to x = -1000 so it leaves the camera view while staying active.
    /// </summary>
    private static void removeObjectsFromCameraRendering(string[] objs)
    {
        foreach (string o in objs)
        {
            CallController.find(o).transform.position = new Vector3(-1000, 0, 0);
        }
    }

}
