// Stand-in for the Unity Ads SDK's ShowOptions (only what the game's scripts set).
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}
}
