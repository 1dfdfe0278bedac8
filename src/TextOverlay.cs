/*
 * Draws overlayText in a box centred within a 1000 by 750 GUI area by placing flexible space on
 * every side. FadeAndDestroy lowers its alpha and then destroys the GameObject.
 */
using UnityEngine;
using System.Collections;

public class TextOverlay : MonoBehaviour {
	public string overlayText;
	public GUISkin overlaySkin;
	private float alpha = 1;

    public void OnGUI() {
        if (overlayText == string.Empty) return;

        GUI.matrix = Global.instance.guiMatrix;
		GUI.skin = overlaySkin;
		
		Color c = GUI.color;
		c.a = alpha;				
		GUI.color = c;
		
        GUILayout.BeginArea (new Rect (0, 0, 1000, 750)); 
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();       
        
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
            GUILayout.BeginVertical("box");
            GUILayout.Label(overlayText, "h1");

			GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.EndArea ();

	}
    	
    public IEnumerator FadeAndDestroy() {
    	float fadeTime = 1; // seconds

    	float cur = 0;
        // cur rises by deltaTime/fadeTime each frame; with fadeTime 1, alpha falls from 1 toward 0
        // over about one second before the destroy.
        while (cur < fadeTime) {
			alpha = 1 - cur;
		    cur += Time.deltaTime / fadeTime;
			yield return 0;        
        }
        
        Destroy(this.gameObject);
    }
}
