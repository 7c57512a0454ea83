/*
 * Pause modal, which adds resume, watch-ad and info buttons to the base restart and menu buttons.
 */
using System;
using UnityEngine;

[Serializable]
public class ModalPause : ModalBase, IModalPause {	
	
	[SerializeField]
	private GameObject mResume;
	
	[SerializeField]
	private GameObject mWatchAd;
	
	public GameObject Info;
	
	
	public GameObject Resume {	get {	return mResume;	}	}
	public GameObject WatchAd { get { return mWatchAd; } }
}
