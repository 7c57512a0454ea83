/*
 * Shared serialized layout for modal windows: the root object plus restart and menu buttons,
 * exposed read-only.
 */
using System;
using UnityEngine;

[Serializable]
public class ModalBase : IModalWindow {	
	
	[SerializeField]
	private GameObject mParent;
	
	[SerializeField]
	private GameObject mRestart;
	
	[SerializeField]
	private GameObject mMenu;

	public GameObject Parent { get { return mParent; }	}
	public GameObject Restart { get { return mRestart; } }
	public GameObject Menu{ get { return mMenu; } }
}
