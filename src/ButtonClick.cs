/*
 * A tk2d button that, after the base class delay, passes its own GameObject to AppRoot.OnUIAction.
 */
using UnityEngine;

public class ButtonClick : Presstk2dUIBtn {

	// Use this for initialization
	void Start () {
        createSubscription();
	}

    protected override void action()
    {
		AppRoot.Instance.OnUIAction(gameObject);
    }

}
