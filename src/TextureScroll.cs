using System;
using UnityEngine;

[System.Serializable]
public class TextureScroll : MonoBehaviour
{
    /// <summary>
    /// Must be a valid index into the renderer's materials.
    /// </summary>
    public int matIndex = 0;
    /// <summary>
    /// The offset is speed times total game time, so it keeps growing rather than wrapping.
    /// </summary>
    public Vector2 scrollSpeed = new Vector2(0, 0);
	
	// C: Renderer
	private Renderer rendererC;
	
	// Steup refernce
	public void Start()
	{
		// C: Renderer
		rendererC = (Renderer)GetComponent(typeof(Renderer));
	}

    // Set .mainTextureOffset in material of renderer applied to gameobject.
    //  ( Not an effect that can be seen at runtime in the inspector. )
    public void Update () {
		// Get materials
		Material[] mats = rendererC.materials;
		
		// Multiplied by Time.time (time since start of game)
        mats[matIndex].mainTextureOffset = scrollSpeed * Time.time;
    }
}
