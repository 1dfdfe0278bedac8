/*
 * Names fixed layer numbers and turns lists of layers into bit masks.
 */
using UnityEngine;

[System.Serializable]
public class Layers : MonoBehaviour {

	// Collision layers
	public static int IgnoreRaycast = 2; // 100
	public static int Land = 22;
	
	// Camera layers
	public static int CameraDream = 9;
	public static int CameraDeath = 17;

	// Pass i.e CreateInclusiveMask { 0, 4 }	
	public static LayerMask CreateInclusiveMask(int[] layers){
		int mask = 0;
		for(int i = 0; i < layers.Length; i++){
			// The & 0x1F keeps each shift between 0 and 31; passing {0, 4} gives 1 | 16 = 17.
			mask |= 1 << (layers[i] & 0x1F);
		}
		return mask;
	}
	
	public static LayerMask CreateExclusiveMask(int[] layers){
		int mask = 0;
		for(int i = 0; i < layers.Length; i++){
			mask |= 1 << (layers[i] & 0x1F);
		}
		// Returns the inverse, so {0, 4} gives a mask with every layer except 0 and 4.
		return ~mask;
	}
}
