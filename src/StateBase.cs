/*
 * Defines the lifecycle each game state implements: activation in two steps, deactivation, and a
 * per-frame Update that does nothing unless overridden. It also declares hooks for trigger,
 * collision and UI events.
 */
using UnityEngine;

public abstract class StateBase
{
	#region Fields
	
	protected UIControllerBase mUIController;
    protected GameObject mDataGO;
	
	#endregion
	
	
	#region Public methods
	
	public abstract void OnActivateStarted();

    public abstract void OnActivateEnded();

    public abstract void Disactivate();

    public virtual void Update()
	{
    }

    public abstract void OnTriggerEnter(GameObject sender, GameObject hit);

    public abstract void OnCollisionEnter(GameObject sender, GameObject hit);

    public abstract void OnUIAction(GameObject sender);
	
	#endregion
}
