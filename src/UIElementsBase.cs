/*
 * Base component for UI element holders; its Start and Update do nothing.
 */
using UnityEngine;

public class UIElementsBase : MonoBehaviour
{
	#region Public Methods
	
	void Start () 
	{
    }
	
	void Update () 
	{
    }
	
	#endregion
}
