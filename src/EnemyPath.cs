/*
 * Holds the ordered waypoint transforms that path-following creatures walk through in a loop.
 */
using UnityEngine;

[System.Serializable]
public class EnemyPath : MonoBehaviour {
	public Transform[] nodes;
}
