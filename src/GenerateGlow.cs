/*
 * Builds a blurred glow map and composites it, but only while the active dimension matches this
 * component's dimension; otherwise the image passes through unchanged. The source is downsampled
 * to quarter size and blurred iterations times by swapping between two temporary buffers. The
 * last-written buffer is copied to glowMap, which glowMat then combines with inputRT into
 * outputRT.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Post Processing/Generate Glow")]
public class GenerateGlow : MonoBehaviour {
	public int iterations;
	public float blurSpread;
	public RenderTexture glowMap;
	
	public Material glowMat;
	public Material blurMat;
	public RenderTexture inputRT;
	public RenderTexture outputRT;
	
	public Dimensions dimension;
	
	public GenerateGlow() {
		this.iterations = 3;
		this.blurSpread = 0.6f;
	}
	
	public void Start() {
		// The component disables itself if the blur shader is unsupported, but glowMap is still
		// sized to the screen afterwards.
		if(!blurMat.shader.isSupported) {
			this.enabled = false;
		}
		
		glowMap.isPowerOfTwo = false;
		glowMap.width = Screen.width;
		glowMap.height = Screen.height;
	}
	
	
	/// <summary>
	/// Runs every pass of blurMat over a full-screen quad whose four taps sit diagonally off by a
	/// spread that grows with the iteration. With blurSpread 0.6, iterations 0, 1 and 2 give 0.5,
	/// 1.1 and 1.7 texels, which are divided by the source size to get UV offsets.
	/// </summary>
	public void FourTapCone(RenderTexture source, RenderTexture dest, int iteration) {
		RenderTexture.active = dest;
		source.SetGlobalShaderProperty("__RenderTex");
		
		float off = 0.5f + iteration * this.blurSpread;
		
		float offsetX = off / source.width;
		float offsetY = off / source.height;
		
		GL.PushMatrix();
		GL.LoadOrtho();
		
		for (int passIndex = 0; passIndex < blurMat.passCount; passIndex++) {
			blurMat.SetPass(passIndex);
			Render4TapQuad(offsetX, offsetY);
		}
		GL.PopMatrix();
	}
	
	/// <summary>
	/// Uses the same quad as the blur, with taps one source texel apart, to average the full image
	/// into the quarter-size target.
	/// </summary>
	private void DownSample4x(RenderTexture source, RenderTexture dest) {
		RenderTexture.active = dest;
		source.SetGlobalShaderProperty("__RenderTex");
		
		float offsetX = 1f / source.width;
		float offsetY = 1f / source.height;
		
		GL.PushMatrix();
		GL.LoadOrtho();
		
		for(int passIndex = 0; passIndex < blurMat.passCount; passIndex++) {
			blurMat.SetPass(passIndex);
			Render4TapQuad(offsetX, offsetY);
		}
		GL.PopMatrix();
	}
	
	
	public void OnRenderImage(RenderTexture source, RenderTexture dest) {
		if(GameLevel.instance.activeDimension != dimension) {
			ImageEffects.Blit(source, dest);
		}
		else {
			// Integer division sizes the buffers to a quarter of each dimension, so 1920x1080
			// gives 480x270.
			RenderTexture buffer = RenderTexture.GetTemporary(source.width/4, source.height/4, 0);
			RenderTexture buffer2 = RenderTexture.GetTemporary(source.width/4, source.height/4, 0);
			DownSample4x(source, buffer);
			
			// Each iteration reads one buffer and writes the other. With 3 iterations the writes
			// go to buffer2, then buffer, then buffer2, and oddEven ends false.
			bool oddEven = true;
			
			for(int i = 0; i < iterations; ++i) {
				if(oddEven) {
					FourTapCone(buffer, buffer2, i);
				}
				else {
					FourTapCone(buffer2, buffer, i);
				}
				
				oddEven = !oddEven;
			}
			
			// oddEven true means an even number of passes, so the latest result is in buffer;
			// otherwise it is in buffer2.
			if(oddEven) {
				ImageEffects.Blit(buffer, glowMap);
			}
			else {
				ImageEffects.Blit(buffer2, glowMap);
			}
			
			// The temporaries are released only after their content is copied to glowMap.
			RenderTexture.ReleaseTemporary(buffer);
			RenderTexture.ReleaseTemporary(buffer2);
			
			glowMat.SetTexture("_GlowTex", glowMap);
			ImageEffects.BlitWithMaterial(glowMat, inputRT, outputRT);
		}
	}
	
	/// <summary>
	/// Draws a unit quad in the ortho space set up by the caller, at a fixed depth of 0.1.
	/// </summary>
	private void Render4TapQuad (float offsetX, float offsetY) {
		GL.Begin (GL.QUADS);

		Set4TexCoords (0,0,offsetX,offsetY);	GL.Vertex3 (0.0F,  0.0F, 0.1f);
		Set4TexCoords (1,0,offsetX,offsetY);	GL.Vertex3 (1.0F,  0.0F, 0.1f);
		Set4TexCoords (1,1,offsetX,offsetY);	GL.Vertex3 (1.0F,  1.0F, 0.1f);
		Set4TexCoords (0,1,offsetX,offsetY);	GL.Vertex3 (0.0F,  1.0F, 0.1f);
		GL.End ();
	}

	/// <summary>
	/// Texture units 0 to 3 get the corner's UV shifted by the offset in the four diagonal
	/// directions.
	/// </summary>
	private void Set4TexCoords (float x ,float y , float offsetX, float offsetY ) {
		GL.MultiTexCoord2 (0, x-offsetX, y-offsetY);
		GL.MultiTexCoord2 (1, x+offsetX, y-offsetY);
		GL.MultiTexCoord2 (2, x+offsetX, y+offsetY);
		GL.MultiTexCoord2 (3, x-offsetX, y+offsetY);
	}
	
}
