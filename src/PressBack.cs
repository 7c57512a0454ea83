using UnityEngine;

public class PressBack : Presstk2dUIBtn {

	// Use this for initialization
	void Start () {
        createSubscription();
	}

    protected override void action()
    {
        // Returns to the play menu screen.
        MenuManager.SetState(MenuManager.GameScreen.PlayMenu);
    }
}
