/*
 * Fail modal, with text fields for the score, high score and earned stars.
 */
using System;
using UnityEngine;

[Serializable]
public class ModalFail : ModalBase, IModalFail {	

	public tk2dTextMesh ScoreLabelLevelFailed;
	public tk2dTextMesh HighScoreLabelLevelFailed;
	public tk2dTextMesh EarnedStarsLabel;
}
