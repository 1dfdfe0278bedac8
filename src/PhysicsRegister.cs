/*
 * Start only logs a message; its fields are merely exposed in the inspector.
 */
using UnityEngine;



[AddComponentMenu("Physics/Physics Register")]
[System.Serializable]
public class PhysicsRegister : MonoBehaviour
{
	public string physicsType = "Default";
	public bool includeChildren = true;
    public string[] ignoreTypes;
	
    
	public void Start()
	{
        Debug.Log("Physics Register no longer used!", this);
	}
}
