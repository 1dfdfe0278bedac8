/*
 * Plays a slideshow of textured quads. Each slide fades in, moves and scales from its initial to
 * its ending transform, and fades out while the next one fades in, with its caption drawn in
 * OnGUI. ShowNextSlide chains itself, one coroutine per slide, while FadeSlide and MoveScaleSlide
 * animate each spawned object. A left click or the end of the last slide calls ShowEnd, which
 * clears the screen and hands control to the hub flow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Settings for one slide: positions and scales are applied to a copy of slidePrefab, and
/// captionPosition is the caption's top edge in GUI space.
/// </summary>
[System.Serializable]
public class AnimaticSlide {
    public string caption;
    public float captionPosition;
    public Texture image;
    public float visibleTime;
    public Vector3 initialPosition;
    public Vector3 initialScale;
    public Vector3 endingPosition;
    public Vector3 endingScale;
}

[System.Serializable]
[AddComponentMenu("Scenes/Animatic")]
public class SceneAnimatic : MonoBehaviour {
    public AnimaticSlide[] slides;
    /// <summary>
    /// Slide objects currently on screen, kept so ShowEnd can destroy them when skipping.
    /// </summary>
    private ArrayList activeSlides = new ArrayList();
    public float fadeTime;
    public GameObject slidePrefab;
    public GUISkin captionSkin;
    /// <summary>
    /// Starts at -1 because ShowNextSlide pre-increments it before the first use.
    /// </summary>
    private int currentSlideIndex = -1;
    private bool isLastSlide = false;
    private bool isDone = false;
    private AudioSource musicSource;
    
    public void Start() {
        musicSource = ((AudioSource)(this.GetComponentInChildren(typeof(AudioSource))));
        StartCoroutine(ShowNextSlide());
    }
    
    public System.Collections.IEnumerator ShowNextSlide() {
        if (!(this.isDone)) {
            // One past the final slide means nothing more to show; this call runs synchronously
            // inside the previous slide's StartCoroutine, so isLastSlide is already true when that
            // slide checks it below.
            if ((this.slides.Length == ++this.currentSlideIndex)) {
                this.isLastSlide = true;
            }
            else {
                GameObject slideObject = ((GameObject)(UnityEngine.Object.Instantiate(slidePrefab, new Vector3(0, 0, 0), Quaternion.identity)));
                Transform slide = slideObject.transform;
                Renderer slideRenderer = slideObject.renderer;
                this.activeSlides.Add(slideObject);
                slide.position = this.slides[this.currentSlideIndex].initialPosition;
                slide.localScale = this.slides[this.currentSlideIndex].initialScale;
                slideRenderer.material.mainTexture = this.slides[this.currentSlideIndex].image;
                this.StartCoroutine(this.FadeSlide(slideRenderer, 1));
                this.StartCoroutine(this.MoveScaleSlide(slide, this.slides[this.currentSlideIndex].initialPosition, this.slides[this.currentSlideIndex].endingPosition, this.slides[this.currentSlideIndex].initialScale, this.slides[this.currentSlideIndex].endingScale, this.slides[this.currentSlideIndex].visibleTime));
                // The next slide starts fadeTime before this one's visibleTime ends, so the two
                // cross-fade; e.g. visibleTime 5 and fadeTime 1 start the next slide at 4 s and
                // finish this fade-out at 5 s.
                yield return new WaitForSeconds((this.slides[this.currentSlideIndex].visibleTime - this.fadeTime));
                this.StartCoroutine(this.ShowNextSlide());
                if (this.isLastSlide) {
                    this.StartCoroutine(FadeMusicOut());
                }
                // Waiting for the fade-out before removing and destroying keeps the object visible
                // until it is fully transparent.
                yield return this.StartCoroutine(this.FadeSlide(slideRenderer, 0));
                this.activeSlides.Remove(slideObject);
                UnityEngine.Object.Destroy(slideObject);
                if (this.isLastSlide) {
                    this.ShowEnd();
                }
            }
        }
    }
    
    public void Update() {
        if (Input.GetMouseButtonDown(0)) {
            this.ShowEnd();
        }
    }       
    
    /// <summary>
    /// Destroys every slide still on screen, stops further slides and caption drawing through
    /// isDone, and starts the hub flow once: a later click or the natural ending does nothing.
    /// </summary>
    public void ShowEnd() {
        if (this.isDone) return;
        foreach (GameObject slide in activeSlides) {
            UnityEngine.Object.Destroy(slide);
        }
        this.isDone = true;
        GlobalGame.use.StartCoroutine(GlobalGame.use.FlowHub(Hubs.Hub1));
    }
    
    public System.Collections.IEnumerator MoveScaleSlide(Transform slide, Vector3 initPos, Vector3 endPos, Vector3 initScl, Vector3 endScl, float time) {
        float startTime = Time.time;
        // The Lerp factor is elapsed time over total time, so it runs from 0 toward 1; the null
        // checks end the coroutine once ShowEnd has destroyed the slide.
        while ((Time.time - startTime < time)) {
            if (slide != null) {
                slide.position = Vector3.Lerp(initPos, endPos, ((Time.time - startTime) / time));
                slide.localScale = Vector3.Lerp(initScl, endScl, ((Time.time - startTime) / time));
                yield return null;
            }
            else {
                yield break;
            }
        }
        // Snaps to the exact end values, since the last frame's factor stays below 1.
        if (slide == null) yield break;
        slide.position = endPos;
        slide.localScale = endScl;
    }
    
    public System.Collections.IEnumerator FadeSlide(Renderer slide, float alphaDest) {
        float initTime = Time.time;
        Color slideColor = slide.material.color;
        // The starting alpha is the opposite end: a target of 1 starts at 0 (fade in), a target of
        // 0 starts at 1 (fade out).
        float initialAlpha = Mathf.Abs((alphaDest - 1));
        while ((Time.time - initTime < this.fadeTime)) {
            if (slide) {
                float lerpAlpha = Mathf.Lerp(initialAlpha, alphaDest, ((Time.time - initTime) / this.fadeTime));
                // The colour is reread every frame so only its alpha changes.
                slideColor = slide.material.color;
                slideColor.a = lerpAlpha;
                slide.material.color = slideColor;
                yield return null;
            }
            else {
                yield break;
            }
        }
        if (!slide) yield break;
        slideColor = slide.material.color;
        slideColor.a = alphaDest;
        slide.material.color = slideColor;
    }
    
    public void OnGUI() {
        GUI.skin = captionSkin;
        GUI.matrix = Global.instance.guiMatrix;
        // Skipped once done or past the last slide, when currentSlideIndex equals slides.Length;
        // the label spans a width of 1000 from captionPosition down to 750 in guiMatrix space.
        if ((!(this.isDone) && !(isLastSlide))) {
            float x = 0;
            float y = this.slides[this.currentSlideIndex].captionPosition;
            float width = 1000;
            float height = (750 - this.slides[this.currentSlideIndex].captionPosition);
            GUI.Label(new Rect(x, y, width, height), this.slides[this.currentSlideIndex].caption);
        }
    }
    
    public System.Collections.IEnumerator FadeMusicOut() {
        while (this.musicSource.volume > 0) {
            // Each frame removes deltaTime/fadeTime, so a volume of 1 reaches 0 in fadeTime
            // seconds; this needs an AudioSource on this object or a child.
            this.musicSource.volume -= (Time.deltaTime / this.fadeTime);
            yield return null;
        }
    }
}
