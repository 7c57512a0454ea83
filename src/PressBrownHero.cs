/*
 * Button that shows the brown hero's settings, hides the red and green ones, and plays the default
 * clip of the brown hero's animated children.
 */
using UnityEngine;

public class PressBrownHero : Presstk2dUIBtn {

	// Use this for initialization
	void Start () {
		createSubscription();
	}
	
	protected override void action()
	{
		MenuManager.LinksManager.BrownHeroSetting.SetActive(true);
		MenuManager.LinksManager.RedHeroSetting.SetActive(false);
		MenuManager.LinksManager.GreenHeroSetting.SetActive(false);
		// Looping over a Transform visits only direct children, and each child needs both an
		// Animation and a clip to play.
		foreach(Transform child in MenuManager.LinksManager.BrownHero.transform)
		{
			if(child.GetComponent<Animation>() != null && child.animation.clip != null)
			{
				child.animation.Play();
			}	
		}
	}
}
