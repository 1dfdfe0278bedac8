/*
 * Moves a single GUI cube between a shown spot at the local origin and a hidden spot ten units up.
 * Awake keeps the first instance in the static field and destroys any later copy. Update glides
 * the cube toward desiredPosition, FixedUpdate derives hidden from where it rests, and Hide or
 * Show set the target and yield until it arrives.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GUI/GUI Cube")]
public class GUICube : MonoBehaviour
{
    public static GUICube instance;
    
    public float speed = 40;
    
    public ParticleEmitter dreamEmitter;
    public ParticleEmitter deathEmitter;
    
    public Renderer dreamRenderer;
    public Renderer deathRenderer;
    
    public Transform transformC;
    public Vector3 desiredPosition;
    
    public bool hidden = false;
    
    public void Awake()
    {
        if(instance != null)
        {
            Debug.Log("Error, already an instance. There can be only one!", this);
            Destroy(gameObject);
            return;
        }
        
        instance = this;
    }
    
    // Use this for initialization
    public void Start()
    {
        transformC = transform;
        desiredPosition = transformC.localPosition;

        Messenger.instance.Listen("dimension", this);
        Messenger.instance.Listen("mission", this);
    }
    
    // Update is called once per frame
    public void Update()
    {
        // With no time passing the cube stays where it is.
        if(Time.deltaTime == 0) return;
        // The step is the smaller of the remaining distance and speed*deltaTime, because Lerp
        // clamps its fraction to 0..1; with speed 40 and deltaTime 0.02 the cap is 0.8, so a gap
        // of 0.5 gives fraction 0.625 and closes it exactly.
        transformC.localPosition = transformC.localPosition 
            + (desiredPosition - transformC.localPosition).normalized 
                * Mathf.Lerp(0, speed * Time.deltaTime, (desiredPosition - transformC.localPosition).magnitude/speed/Time.deltaTime);
    }
    
    public void FixedUpdate()
    {
        // Hidden only while at rest away from the origin; the origin counts as shown even when the
        // cube is still.
        if(desiredPosition != transformC.localPosition || desiredPosition == Vector3.zero)
            hidden = false;
        else
            hidden = true;
    }
    
    public void _DimensionChange(MessageDimensionChange msg)
    {
        if(msg.newDimension == Dimensions.red)
        {
            dreamEmitter.renderer.enabled = true;
            deathEmitter.renderer.enabled = false;
            dreamRenderer.enabled = true;
            deathRenderer.enabled = false;
        }
        else
        {
            dreamEmitter.renderer.enabled = false;
            deathEmitter.renderer.enabled = true;
            dreamRenderer.enabled = false;
            deathRenderer.enabled = true;
        }
    }

    /// <summary>
    /// Hide and Show run as coroutines on the cube, so callers can yield on them until it reaches
    /// its target.
    /// </summary>
    public IEnumerator Hide()
    {
        desiredPosition = Vector3.up * 10;
        
        while(desiredPosition != transformC.localPosition)
            yield return null;
    }
    
    public IEnumerator Show()
    {
        desiredPosition = Vector3.zero;
        
        while(desiredPosition != transformC.localPosition)
            yield return null;
    }
}
