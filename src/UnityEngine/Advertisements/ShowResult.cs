#if UNITY_ADS
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}
}
#endif
