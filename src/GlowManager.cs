/*
 * Makes the camera it sits on draw only the renderers registered for glow, each with glowMaterial.
 * OnPreRender swaps materials and hides every other enabled renderer, and OnPostRender restores
 * them from the same snapshot. The two callbacks must come in that order, because OnPostRender
 * relies on allRenderers filled by OnPreRender.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Post Processing/Glow Manager")]
public class GlowManager : MonoBehaviour {

	public Material glowMaterial;
	/// <summary>
	/// Maps each registered renderer to the material it had when registered, which OnPostRender
	/// puts back.
	/// </summary>
	private Hashtable glowObjects;
	private Renderer[] allRenderers;
	public static GlowManager instance;

	public GlowManager() {
		glowObjects = new Hashtable();
	}

	public void Start() {
		// The first instance to start becomes the singleton, and any later one disables itself.
		if(instance) {
			this.enabled = false;
		}
		else {
			instance = this;
		}
	}

	public void OnPreRender() {
		// Only those drawing now, so that OnPostRender turns back on no renderer that was off.
		allRenderers = System.Array.FindAll(( Renderer[] )UnityEngine.Object.FindObjectsOfType( typeof(Renderer) ), r => r.enabled);
		for(int i = 0, l = allRenderers.Length; i < l; i++) {
			// A renderer that was never registered gives null from the Hashtable, and the null
			// Material tests false.
			if(glowObjects[allRenderers[i]] as Material) {
				allRenderers[i].material = glowMaterial;
			}
			else {
				allRenderers[i].enabled = false;
			}
		}
	}
	
	public void OnPostRender() {
		for(int i = 0; i < allRenderers.Length; i++) {
			if(glowObjects[allRenderers[i]] as Material) {
				Material m = ( glowObjects[allRenderers[i]] as Material );
				allRenderers[i].material = m;
			}
			else {
				allRenderers[i].enabled = true;
			}
		}
	}

	public void EnableGlow(Renderer glowRenderer) {
		// Hashtable.Add throws if the same renderer is registered twice.
		glowObjects.Add(glowRenderer, glowRenderer.material);
	}

}
