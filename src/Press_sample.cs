using UnityEngine;

/// <summary>
/// Empty subclass of Press_abstract whose action does nothing.
/// </summary>
public class Press_sample : Press_abstract {

    // Use this for initialization
    void Start()
    {

    }


    public override void action()
    {
        
    }
}
