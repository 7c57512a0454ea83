/*
 * Groups the background, name label and label anchor objects for one game mode.
 */
using System;
using UnityEngine;

[Serializable]
public class GameModeSceneData {

	public GameObject Background;
	public GameObject NameLabel;
	
	public GameObject TopLabelPoint;
	public GameObject BottomLabelPoint;
}
