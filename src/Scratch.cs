/*
 * Empty component with only a no-argument constructor and no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class Scratch : MonoBehaviour {
	public Scratch() {
	}
	
}
