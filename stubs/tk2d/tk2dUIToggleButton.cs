// Stand-in for 2D Toolkit's tk2dUIToggleButton (only what the game's scripts call): a click on its tk2dUIItem flips it.
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
	public GameObject onStateGO;
	public GameObject offStateGO;

	private bool mIsOn;

	public bool IsOn
	{
		get { return mIsOn; }
		set { mIsOn = value; ShowState(); }
	}

	void Start()
	{
		ShowState();
		tk2dUIItem item = GetComponent<tk2dUIItem>();
		if (item != null)
		{
			item.OnClick += Toggle;
		}
	}

	void Toggle()
	{
		IsOn = !mIsOn;
	}

	void ShowState()
	{
		if (onStateGO != null) onStateGO.SetActive(mIsOn);
		if (offStateGO != null) offStateGO.SetActive(!mIsOn);
	}
}
