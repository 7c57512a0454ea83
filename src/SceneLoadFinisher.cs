/*
 * Waits for three end-of-frame points after the object starts, then lets the current state finish
 * its activation.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadFinisher : MonoBehaviour {

    IEnumerator Start () {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        AppRoot.Instance.CurrentState.OnActivateEnded();
    }
	
	void Update () {
	}
}
