/*
 * A UI controller receives each pressed object through its single abstract handler.
 */
using UnityEngine;

public abstract class UIControllerBase
{
	public abstract void OnUIAction(GameObject sender);
}
