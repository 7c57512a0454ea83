/*
 * Switches the menu to hero selection, then runs the transition coroutine on this button's own
 * component.
 */
using UnityEngine;

public class PressPlay : Presstk2dUIBtn {

	// Use this for initialization
	void Start () {
        createSubscription();
	}

    protected override void action()
    {
		MenuManager.SetState(MenuManager.GameScreen.SelectHeroMenu);
		StartCoroutine(Menu.mainMenuToSelectHero());
    }
}
