/*
 * Exposes this object's camera through a static field, set in Awake.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GUICam : MonoBehaviour
{
	public static Camera instance;
	
	// Attach self
	public void Awake()
	{
		instance = camera;
	}
}
