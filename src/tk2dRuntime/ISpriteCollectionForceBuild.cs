using UnityEngine;

namespace tk2dRuntime {
	/// <summary>
	/// Implement this to make build run when forced from Sprite Collection inspector
	/// </summary>
	public interface ISpriteCollectionForceBuild {
		/// <summary>
		/// Returns true when this object depends on the given collection, so ForceBuild should run
		/// after it rebuilds.
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
