/*
 * Sends notifyMessage to a target object, which defaults to this one, once the bronto's foot has
 * stayed in this trigger for activationTime seconds. Leaving the trigger resets the timer and
 * re-arms the message.
 */
using UnityEngine;

[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Triggers/Bronto Landing")]
public class BrontoLanding : MonoBehaviour
{
    public GameObject notifyGameObject;
    public string notifyMessage = "_BrontoLanded";
    public float activationTime = 1.0f;
    private float triggerTimer = -1;
    private bool brontoContact = false;
    private bool activated = false;
	
    void Start ()
    {
        if (notifyGameObject == null)
            notifyGameObject = gameObject;
    }
	
    void Update ()
    {
        if (brontoContact) {
            triggerTimer += Time.deltaTime;
        } else {
            triggerTimer = 0;
            activated = false;
        }
		
        if (!activated)
            if (triggerTimer >= activationTime) {
                activated = true;
                notifyGameObject.SendMessage (notifyMessage);
            }
    }

    void FixedUpdate ()
    {
        // Contact is cleared every physics step and set again by OnTriggerStay, so it stays true
        // only while a foot collider is inside.
        brontoContact = false;
    }

    void OnTriggerStay (Collider other)
    {
        if (GameLevel.instance.bronto.IsFootCollider (other))
            brontoContact = true;
    }
}
