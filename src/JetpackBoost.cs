/*
 * Adds a timed boost on the b key. Update starts a coroutine that sets strength to 1 for three
 * seconds, then to 0 for one more second before another press counts. FixedUpdate pushes 30 m/s²
 * times strength up each thrust point of the Jetpack on the same object, so it adds nothing
 * outside a boost.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Game Physics/Jetpack Boost")]
[System.Serializable]
public class JetpackBoost : MonoBehaviour
{
	// Attach to jetpack which has children objects	
	private Jetpack jetpack;	
    private Rigidbody rigidbodyC;    
	
	private bool boosting = false;
    private float strength;
    
    
	public void Awake()
	{		
		// initialize variables
        rigidbodyC = rigidbody;
        jetpack = (Jetpack)GetComponent(typeof(Jetpack));
	}

    
	public void Update()
	{        
        // boost
        if (!boosting && Input.GetKeyDown("b"))
        {
            // The flag is set before the coroutine runs, so presses during the four-second cycle
            // are ignored.
            boosting = true;
            StartCoroutine(Boost());
        }
    
        
        DebugWatch.Start(" Jetpack");
        DebugWatch.Add("Boost Flag", boosting);
        DebugWatch.Add("Boost Strength", strength);
        DebugWatch.Stop();
    }
    

    IEnumerator Boost()
    {
        strength = 1f;
        yield return new WaitForSeconds(3);
        strength = 0f;
        yield return new WaitForSeconds(1);
        boosting = false;
    }
    
    
    public void FixedUpdate()
    {
        // apply boost
		rigidbodyC.AddForceAtPosition(jetpack.thrustLeft.TransformDirection(Vector3.up) * 30f * strength, jetpack.thrustLeft.position, ForceMode.Acceleration);
		rigidbodyC.AddForceAtPosition(jetpack.thrustRight.TransformDirection(Vector3.up) * 30f * strength, jetpack.thrustRight.position, ForceMode.Acceleration);
    }
}
