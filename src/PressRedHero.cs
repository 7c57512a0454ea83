/*
 * Button that shows the red hero's settings, hides the brown and green ones, and plays the default
 * clip of the red hero's animated children.
 */
using UnityEngine;

public class PressRedHero : Presstk2dUIBtn {

	// Use this for initialization
	void Start () {
		createSubscription();
	}
	
	protected override void action()
	{
		MenuManager.LinksManager.BrownHeroSetting.SetActive(false);
		MenuManager.LinksManager.RedHeroSetting.SetActive(true);
		MenuManager.LinksManager.GreenHeroSetting.SetActive(false);
		// Looping over a Transform visits only direct children; a child without an Animation or
		// without a clip is skipped.
		foreach(Transform child in MenuManager.LinksManager.RedHero.transform)
		{
			if(child.GetComponent<Animation>() != null && child.animation.clip != null)
			{
				child.animation.Play();
			}	
		}
	}
}
