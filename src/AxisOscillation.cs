/*
 * Oscillates the object's position sinusoidally along a world-space axis, which is normalized once
 * in Start.
 */
using UnityEngine;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Object Movement/AxisOscillation")]
public class AxisOscillation : MonoBehaviour
{
    public Vector3 axis = Vector3.forward;
    public float amplitude = 1.0f;
    public float period = 2.0f;
    private Transform transformC;

    void Start ()
    {
        transformC = transform;
        axis = axis.normalized;
    }

    void Update ()
    {
        // Adds sin(now) minus sin(last frame), so the steps sum to amplitude·sin(2πt/period) from
        // the start point; with period 2 the offset peaks at t = 0.5 s.
        transformC.position += amplitude * (Mathf.Sin (2 * Mathf.PI / period * Time.time) - Mathf.Sin (2 * Mathf.PI / period * (Time.time - Time.deltaTime))) * axis;
    }
}
