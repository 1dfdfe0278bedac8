using UnityEngine;

/// <summary>
/// Marks an object that PerformanceManager destroys on very slow hardware, unless disableKill is
/// set.
/// </summary>
public class KillOnSlowHardware : MonoBehaviour {
	public bool disableKill = false;
}
