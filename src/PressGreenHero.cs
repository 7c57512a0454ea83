/*
 * Button that shows the green hero's settings, hides the brown and red ones, and plays the default
 * clip of the green hero's animated children.
 */
using UnityEngine;

public class PressGreenHero : Presstk2dUIBtn {

	// Use this for initialization
	void Start () {
		createSubscription();
	}
	
	protected override void action()
	{
		MenuManager.LinksManager.BrownHeroSetting.SetActive(false);
		MenuManager.LinksManager.RedHeroSetting.SetActive(false);
		MenuManager.LinksManager.GreenHeroSetting.SetActive(true);
		
		// Only direct children are visited, and each needs an Animation with a clip before Play is
		// called.
		foreach(Transform child in MenuManager.LinksManager.GreenHero.transform)
		{
			if(child.GetComponent<Animation>() != null && child.animation.clip != null)
			{
				child.animation.Play();
			}	
		}
	}
}
