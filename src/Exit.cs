using UnityEngine;

public class Exit : Press_abstract
{
	// Use this for initialization
	void Start ()
	{
	}


    /// <summary>
    /// Invoked on press; Application.Quit has no effect in the editor, so the log line is the only
    /// visible sign there.
    /// </summary>
    override public void action()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

}
