/*
 * Spins the object in place each frame around an axis given in local space, at angularFrequency
 * degrees per second, so the axis turns with the object.
 */
using UnityEngine;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Object Movement/AxisRotation")]
public class AxisRotation : MonoBehaviour
{
    public Vector3 localAxis = Vector3.forward;
    public float angularFrequency = 30.0f;
    private Transform transformC;

    void Start ()
    {
        transformC = transform;
    }

    void Update ()
    {
        transformC.RotateAround (transformC.position, transformC.TransformDirection (localAxis), angularFrequency * Time.deltaTime);
    }
}
