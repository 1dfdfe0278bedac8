/*
 * A flying ring in a ring mission: while it is active, touching it with the bronto's trigger
 * collider collects it. Collecting reports score and completion to the RingMission on the root
 * transform, and in ordered mode it then opens nextRing. Activate, Deactivate and Collect set the
 * radar blip, the particle emission and the opening or closing animation. FadeIn and FadeOut
 * toggle the listed renderers.
 */
using UnityEngine;
using System;
[System.SerializableAttribute()]
[AddComponentMenu("Level Tools/Missions/Ring")]
public class Ring : MonoBehaviour
{
    public bool ringActive = false;
    public bool collected = false;
    public Ring nextRing;
    private RingMission ringMission;
    private Animation animationC;
    private ParticleEmitter[] particlesC;
	
    public Renderer[] fadeRenderers;
    private RadarObject radarObjectC;
	
    void Start ()
    {
        // These lookups happen once, so the ring must sit under a RingMission root and carry a
        // RadarObject and an Animation before its other methods are called.
        ringMission = transform.root.GetComponent(typeof(RingMission)) as RingMission;
        animationC = animation;
        radarObjectC = GetComponent(typeof(RadarObject)) as RadarObject;
        Component[] particlesTMP = GetComponentsInChildren(typeof(ParticleEmitter));
        particlesC = new ParticleEmitter[particlesTMP.Length];
        for (int i = 0; i < particlesTMP.Length; i++) {
            particlesC [i] = particlesTMP [i] as ParticleEmitter;
        }
    }

    public void Activate ()
    {
        ringActive = true;
        collected = false;
        radarObjectC.blipMaterial = RadarDisplay.instance.activeObjective;
        foreach (ParticleEmitter pe in particlesC) {
            pe.emit = true;
        }
        animationC.Play ("opening");
    }
	
    public void Deactivate ()
    {
        ringActive = false;
        collected = false;
        radarObjectC.blipMaterial = RadarDisplay.instance.inactiveObjective;
        foreach (ParticleEmitter pe in particlesC) {
            pe.emit = false;
        }
        animationC.Play ("closing");
        // Unlike Collect, deactivation also hides the fade renderers; FadeIn restores them.
        FadeOut ();
    }

    public void Collect ()
    {
        ringActive = false;
        collected = true;
        ringMission.ScoreRing (this);
        // Completion is checked before nextRing opens. ringActive is already false at this point,
        // so the trigger cannot collect the ring twice.
        ringMission.CheckComplete (this);
        radarObjectC.blipMaterial = RadarDisplay.instance.inactiveObjective;
        if (ringMission.missionMode == RingMissionMode.ordered && nextRing != null)
            nextRing.Activate ();
        foreach (ParticleEmitter pe in particlesC) {
            pe.emit = false;
        }
        animationC.Play ("closing");
    }

    void OnTriggerEnter (Collider col)
    {
        if (ringActive)
            if (col == GameLevel.instance.bronto.trigger)
                Collect ();
    }

    public void FadeOut ()
    {
        foreach (Renderer rend in fadeRenderers) {
            rend.enabled = false;
        }
    }
	
    public void FadeIn ()
    {
        foreach (Renderer rend in fadeRenderers) {
            rend.enabled = true;
        }
    }
}
