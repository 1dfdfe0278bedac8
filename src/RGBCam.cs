/*
 * Composites two dimension render textures into outputRT through RGBMat, never writing dest. Start
 * checks that redRT and blueRT exist, binds them and subscribes to dimension and bronto messages,
 * whose handlers fade the camera background. Each frame draws every RGBMat pass into a temporary
 * texture, copies it to outputRT and, unless edge detection is off, adds a blurred quarter-size
 * edge image with edgeBlendMode.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Post Processing/RGB Cam")]
[System.Serializable]
public class RGBCam : MonoBehaviour
{
  //represents 1 red level and 1 blue level together
  public RenderTexture redRT;
  public RenderTexture blueRT;

  public Material RGBMat;

  public Material edgeMat;
  public Material blurMat;

  public RenderTexture outputRT;

  public float blurSpread = 0.6f;
  public BlendMode edgeBlendMode = BlendMode.Add;

  public bool disableEdgeDetection = false;

  [HideInInspector]
  public Camera camC;
  [HideInInspector]
  public Transform transformC;

  public static RGBCam instance;

  // Use this for initialization
  public void Awake() {
    instance = this;
  }
  public void Start()
  {
    // Without both inputs the component disables itself before subscribing or caching, so it
    // neither renders nor handles messages.
    if (!redRT || !blueRT)
    {
      enabled = false;
      return;
    }

    RGBMat.SetTexture("_RedTex", redRT);
    RGBMat.SetTexture("_BlueTex", blueRT);
    
    camC = (Camera)GetComponent(typeof(Camera));
    Messenger.instance.Listen("dimension", gameObject);
    Messenger.instance.Listen("bronto", gameObject);

    transformC = transform;
  }

  // Called by the camera to apply the image effect
  public void OnRenderImage(RenderTexture source, RenderTexture dest) {
    int rw = source.width;
    int rh = source.height;


    RenderTexture sizedRT = RenderTexture.GetTemporary(rw, rh, 0);
    // Makes sizedRT the target of the GL quads drawn below.
    RenderTexture.active = sizedRT;

    RGBMat.SetTexture("_RGBTex", source);
    RGBMat.SetTexture("_RedTex", redRT);
    RGBMat.SetTexture("_BlueTex", blueRT);

    // 0 selects red, which is also dream; any other dimension gives 1.
    RGBMat.SetFloat("_ActiveFade", (GameLevel.instance.activeDimension == Dimensions.red ? 0 : 1));


    float tt = Time.time;
    // x and y carry the frequencies, z and w the time phase; for example _xTime 2 at 3 seconds
    // gives z = 6.
    RGBMat.SetVector("_Distortion", new Vector4(RGBMat.GetFloat("_xFreq"), RGBMat.GetFloat("_yFreq"), tt * RGBMat.GetFloat("_xTime"), tt * RGBMat.GetFloat("_yTime")));

    GL.PushMatrix();
    GL.LoadOrtho();
    for (var i = 0; i < RGBMat.passCount; i++)
    {
      RGBMat.SetPass(i);
      ImageEffects.DrawQuad();
    }
    GL.PopMatrix();

    ImageEffects.Blit(sizedRT, outputRT);

    RenderTexture.ReleaseTemporary(sizedRT);



    if (disableEdgeDetection)
      return;

    // Quarter size by integer division: a 1920x1080 source gives 480x270.
    RenderTexture downRT1 = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);
    RenderTexture downRT2 = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);
    // blueRT doubles as the edge target, so its previous contents are replaced before
    // downsampling.
    ImageEffects.BlitWithMaterial(edgeMat, source, blueRT);

    DownSample4x(blueRT, downRT1);
    FourTapCone(downRT1, downRT2, 1);
    
    ImageEffects.Blit(downRT2, outputRT, edgeBlendMode);

    RenderTexture.ReleaseTemporary(downRT1);
    RenderTexture.ReleaseTemporary(downRT2);
  }

  public void _DimensionChange(MessageDimensionChange msg)
  {
    // Each case fades the background over the level's transition duration; dream and death share
    // red's and blue's values.
    switch (msg.newDimension)
    {
      case Dimensions.red:
        StartCoroutine(LerpBackgroundColor(Color.red, GameLevel.instance.transitionDuration));
        break;
      case Dimensions.blue:
        StartCoroutine(LerpBackgroundColor(Color.blue, GameLevel.instance.transitionDuration));
        break;
      default:
        Debug.LogError("Invalid Dimension!");
        break;
    }
  }

  public void _BrontoStun(MessageBrontoStun msg) {

    if (GlobalGame.use.disableStunEffect)
      return;

    switch (GameLevel.instance.activeDimension)
    {
      case Dimensions.red:
        // The background jumps to purple, then fades back to the dimension color over 70% of the
        // stun, e.g. 1.4 s for a 2 s stun.
        camera.backgroundColor = new Color(0.5f, 0, 0.5f);
        StartCoroutine(this.LerpBackgroundColor(Color.red, msg.stunTime * .7f));
        break;

      case Dimensions.blue:
        camera.backgroundColor = new Color(0.5f, 0, 0.5f);
        StartCoroutine(this.LerpBackgroundColor(Color.blue, msg.stunTime * .7f));
        break;
      default:
        Debug.LogError("Invalid Dimension!");
        break;

    }
  }

  /// <summary>
  /// Fades linearly from the current background color, once per frame; a zero or negative time
  /// skips the loop and sets newColor at once. Overlapping calls are not stopped, so each writes
  /// the color until it ends.
  /// </summary>
  IEnumerator LerpBackgroundColor(Color newColor, float time)
  {
    var startTime = Time.time;
    var endTime = Time.time + time;
    Color oldColor = camera.backgroundColor;

    while (Time.time < endTime)
    {
      camera.backgroundColor = Color.Lerp(oldColor, newColor, (Time.time - startTime) / (endTime - startTime));
      yield return 0;
    }

    camera.backgroundColor = newColor;

    yield break;
  }


  public void FourTapCone (RenderTexture source, RenderTexture dest, int iteration) 
  {
    RenderTexture.active = dest;
    
    source.SetGlobalShaderProperty ("__RenderTex");
    
    // With the default spread and iteration 1, off is 1.1 texels, e.g. 1.1/480 of the width for a
    // 480-wide source.
    float off = 0.5f + iteration * blurSpread;
    
    float texelOffsetX = off / source.width;
    float texelOffsetY = off / source.height;

    GL.PushMatrix ();
    GL.LoadOrtho (); // Note: z value of vertices don't matter
    for (int i = 0; i < blurMat.passCount; ++i)
    {
      blurMat.SetPass (i);
      Render4TapQuad (texelOffsetX, texelOffsetY);
    }
    GL.PopMatrix ();
  }
  
  void DownSample4x (RenderTexture source, RenderTexture dest) 
  {
    RenderTexture.active = dest;

    source.SetGlobalShaderProperty ("__RenderTex");
    
    // Offsets are one source texel in UV units, e.g. 1/1920 for a 1920-wide source.
    float texelOffsetX = 1.0f / source.width;
    float texelOffsetY = 1.0f / source.height;
    
    GL.PushMatrix ();
    GL.LoadOrtho (); // Note: z value of vertices don't matter
    for (int i = 0; i < blurMat.passCount; ++i)
    {
      blurMat.SetPass (i);
      Render4TapQuad (texelOffsetX, texelOffsetY);
    }
    GL.PopMatrix ();
  }
  
  /// <summary>
  /// Draws a quad over the whole 0..1 ortho area, giving each corner four offset texture
  /// coordinates.
  /// </summary>
  void Render4TapQuad (float offsetX, float offsetY) {
    GL.Begin (GL.QUADS);
    
    Set4TexCoords (0.0f, 0.0f, offsetX, offsetY);
    GL.Vertex3 (0.0f, 0.0f, 0.1f);
    
    Set4TexCoords  (1, 0, offsetX, offsetY);
    GL.Vertex3 (1.0f, 0.0f, 0.1f);
    
    Set4TexCoords (1.0f, 1.0f, offsetX, offsetY);
    GL.Vertex3 (1.0f, 1.0f, 0.1f);
    
    Set4TexCoords (0, 1, offsetX, offsetY);
    GL.Vertex3 (0.0f, 1.0f, 0.1f);
    
    GL.End();
  }
  
  /// <summary>
  /// Units 0 to 3 sample around (x, y) in order lower-left, lower-right, upper-right, upper-left.
  /// </summary>
  private void Set4TexCoords (float x, float y, float offsetX, float offsetY)
  {
    GL.MultiTexCoord2(0, x - offsetX, y - offsetY);
    GL.MultiTexCoord2(1, x + offsetX, y - offsetY);
    GL.MultiTexCoord2(2, x + offsetX, y + offsetY);
    GL.MultiTexCoord2(3, x - offsetX, y + offsetY);
  }
}
