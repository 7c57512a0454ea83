#if UNITY_ADS
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ImageType {
		Frame,
		Base,
		Close,
		CloseActiveArea
	}

	public enum ImageURLType {
		Local,
		Remote
	}

	public enum ImageOrientation {
		Landscape,
		Portrait
	}
}
#endif
