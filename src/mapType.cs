using UnityEngine;

/// <summary>
/// Defines map mode.
/// </summary>
public enum mapType {
	/// <summary>
	/// ingameMap is 0, so an unset field of this type selects it.
	/// </summary>
	ingameMap,
	mobileMap,
}
