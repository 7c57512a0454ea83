/*
 * Win modal, which adds a Next button to the base modal.
 */
using System;
using UnityEngine;

[Serializable]
public class ModalWin : ModalBase, IModalWin {
	
	[SerializeField]
	private GameObject mNext;
	
	public GameObject Next { get { return mNext; } }
}
