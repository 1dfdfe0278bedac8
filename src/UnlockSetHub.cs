/*
 * When an unlock spawns, points the HubTransporter in the spawned object's hierarchy at
 * destination.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Level Tools/Hubs/Set Hub Unlock Destination")]
public class UnlockSetHub : MonoBehaviour {
	public Hubs destination;
	
	// Run if we appear
	public void _UnlockExtras(Transform newUnlock) {
		HubTransporter hubTransporter = newUnlock.GetComponentInChildren(typeof(HubTransporter)) as HubTransporter;
		hubTransporter.destination = destination;
	}
}
