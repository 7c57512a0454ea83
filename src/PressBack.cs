using UnityEngine;

public class PressBack : Presstk2dUIBtn {

	// Use this for initialization
	void Start () {
        createSubscription();
	}

    protected override void action()
    {
        // Returns to the play menu screen; the transition starts while hero selection is still shown,
        // on the menu's links object, so it ends with the menu scene.
        MenuManager.LinksManager.StartCoroutine(Menu.SelectHeroTomainMenu());
        MenuManager.SetState(MenuManager.GameScreen.PlayMenu);
    }
}
