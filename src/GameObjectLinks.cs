using UnityEngine;

/// <summary>
/// Scene references set in the inspector. MenuManager finds this component through the object named
/// "GameObjectLinks".
/// </summary>
public class GameObjectLinks : MonoBehaviour {

	public GameObject PlayMenu;

	public GameObject SelectHeroMenu;

	public GameObject GreenHeroSetting;
	public GameObject BrownHeroSetting;
	public GameObject RedHeroSetting;

	public GameObject GreenHero;
	public GameObject BrownHero;
	public GameObject RedHero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
