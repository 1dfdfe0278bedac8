/*
 * Runs the pre-game logo sequence and then starts the login flow. Start fades out the partner logo
 * and, if its flag is set, the second logo, then checks the page URL on the selected web build
 * before calling FlowLogin. When the hardware test has failed it stops early, and OnGUI shows a
 * system requirements window instead.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[AddComponentMenu("Scenes/Pregame Logos")]
public class SceneLogos : MonoBehaviour {
    public GUITexture logoPartner;
    public GUITexture logoEvnerix;
    public bool fadeEvnerixLogo = false;
    public int show = 0;
    public string[] validUrls;
    
    public System.Collections.IEnumerator Start() {
        float fadeAlpha;
        // On failed hardware the second logo is dimmed to 0.05 alpha, the partner logo is hidden,
        // OnGUI switches to the requirements window, and FlowLogin is never reached.
        if (PerformanceManager.instance.hardwareTestFailed) {
            fadeAlpha = 0.05f;
            Color fadeColor = this.logoEvnerix.color;
            fadeColor.a = fadeAlpha;
            this.logoEvnerix.color = fadeColor;
            this.logoPartner.enabled = false;
            this.show = 1;
            yield break;
        }
        yield return new WaitForSeconds(1.5f);
        fadeAlpha = 0.5f;
        // Alpha starts at 0.5 and drops 0.8 per second, so the fade lasts about 0.625 seconds.
        while ((fadeAlpha > 0)) {
            fadeAlpha -= (Time.deltaTime * 0.8f);
            Color partnerColor = this.logoPartner.color;
            partnerColor.a = fadeAlpha;
            this.logoPartner.color = partnerColor;
            yield return null;
        }
        if (this.fadeEvnerixLogo) {
            yield return new WaitForSeconds(1.5f);
            fadeAlpha = 0.5f;
            while ((fadeAlpha > 0)) {
                fadeAlpha -= (Time.deltaTime * 0.8f);
                Color evnerixColor = this.logoEvnerix.color;
                evnerixColor.a = fadeAlpha;
                this.logoEvnerix.color = evnerixColor;
                yield return null;
            }
            this.logoEvnerix.enabled = false;
        }
        yield return new WaitForSeconds(1);
        // On the web build this condition selects, login starts only if the page URL contains one
        // of validUrls as a substring; otherwise the sequence stops on this screen.
        if ((Evvivan.instance.isWebPlayer && (Global.use.build == EnumBuildTarget.Evvivan))) {
            bool isValidUrl = false;
            for (int i = 0; (i < this.validUrls.Length); i++) {
                if (Application.absoluteURL.Contains(this.validUrls[i])) {
                    isValidUrl = true;
                }
            }
            if (!(isValidUrl)) {
                yield break;
            }
        }
        Global.instance.FlowLogin(false);
    }
    
    public void OnGUI() {
        // Only the value 1 draws anything; 0 leaves the screen to the logos.
        switch (this.show) {
            case 1:
                this.GUIHardware();
                break;
        }
    }
    
    public void GUIHardware() {
        GUILayout.BeginArea(Helpers.RectCentered(250, 150), "System Requirements Not Met", "window");
        GUILayout.Label("Unfortunately, your computer isn\'t fast enough to play Jetpack Brontosaurus.  Why not try one of our other games?");
        GUILayout.Label("Specifically, your video card does not support pixel/fragment shaders.");
        GUILayout.EndArea();
    }
}
