using System;
using UnityEngine;

/// <summary>
/// A box prefab and the dust prefab shown when that box breaks.
/// </summary>
[Serializable]
public class BoxSource
{
	public GameObject BoxGO;
	public GameObject DustParticles;
}
