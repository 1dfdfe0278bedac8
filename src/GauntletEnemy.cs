/*
 * A moving hazard that fades in when created and slides along its velocity each frame without
 * using physics. Near the end of its life it fades out and destroys itself. GauntletSpawnVolume
 * sets its velocity and lifeSpan right after instantiating it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[AddComponentMenu("Level Tools/Missions/Gauntlet/Gauntlet Enemy")]
public class GauntletEnemy : MonoBehaviour
{
    public float lifeSpan = 1f;

    /// <summary>
    /// Used as a rate: alpha changes by fadeTime per second, so each fade takes 1 / fadeTime
    /// seconds, for example 0.5 seconds for a value of 2.
    /// </summary>
    public float fadeTime = 1f;

    public Vector3 velocity = Vector3.forward;

    [HideInInspector]
    public Rigidbody rigidbodyC;

    [HideInInspector]
    public Transform transformC;

    private Material materialC;

    private Collider colliderC;

    private float lifeTimer = 0;

    private bool dead = false;

    public void Awake()
    {
        rigidbodyC = rigidbody;
        transformC = transform;
        materialC = renderer.material;
        colliderC = collider;
    }

    public IEnumerator Start()
    {
        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime * fadeTime;
            Color color = materialC.color;
            color.a = t;
            materialC.color = color;
            yield return null;
        }
    }

    public void Update()
    {
        // Fade-out starts once lifeTimer reaches lifeSpan - fadeTime, for example at 2 seconds
        // with lifeSpan 3 and fadeTime 1. The dead flag stops Kill from starting twice.
        if (!(lifeTimer < lifeSpan - fadeTime) && !dead)
            StartCoroutine(Kill());
        transformC.position = transformC.position + velocity * Time.deltaTime;
        lifeTimer += Time.deltaTime;
    }

    public IEnumerator Kill()
    {
        dead = true;
        float t = 1f;
        while (t > 0)
        {
            t -= Time.deltaTime * fadeTime;
            Color color = materialC.color;
            color.a = t;
            materialC.color = color;
            yield return null;
        }
        UnityEngine.Object.Destroy(gameObject);
    }

}
