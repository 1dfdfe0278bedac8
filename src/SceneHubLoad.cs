/*
 * Shows the loading screen for the current hub: a Play button once its streamed level can be
 * loaded, otherwise download progress, plus a hint that changes every 1.5 seconds. Pressing Play
 * hides the GUI and loads the level through LoadLevel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SceneHubLoad : MonoBehaviour {
    public string[] hints;
    public GUISkin skinLoad;
    private string hintText;
    private int levelID;
    private string levelName;
    private bool showGUI = true;
    
    public void Start() {
        this.levelID = GlobalGame.use.currentHub.levelID;
        this.levelName = GlobalGame.use.currentHub.name;
        StartCoroutine(ChangeHintText());
    }
    
    public System.Collections.IEnumerator ChangeHintText() {
        while (true) {
            // Random.Range with ints excludes the upper bound, so every valid hint index can be
            // picked.
            this.hintText = this.hints[UnityEngine.Random.Range(0, this.hints.Length)];
            yield return new WaitForSeconds(1.5f);
        }
    }
    
    public void OnGUI() {
        if (!(this.showGUI)) {
            return;
        }
        GUI.skin = skinLoad;
        GUI.matrix = Global.instance.guiMatrix;
        Rect buttonRect = Helpers.GuiRectCentered(400, 55);
        if (UnityEngine.Application.CanStreamedLevelBeLoaded(this.levelID)) {
            if (GUI.Button(buttonRect, "Play Level")) {
                // Hiding the GUI at once keeps a second click from starting another load.
                showGUI = false;
                this.StartCoroutine(LoadLevel());
            }
        }
        else {
            // Stream progress runs from 0 to 1 and is shown as a percent with two decimals, e.g.
            // 0.4567 becomes 45.67%.
            GUI.Label(buttonRect, string.Format((("Downloading \"" + levelName) + "\" ... {0:0.00}%"), (UnityEngine.Application.GetStreamProgressForLevel(this.levelID) * 100)), "loading");
        }
        Rect hintRect = Helpers.GuiRectCentered(400, 55);
        // The hint box sits 80 below the button's centred rect and is 200 taller.
        hintRect.y += 80;
        hintRect.height += 200;
        GUI.Label(hintRect, this.hintText, "loading");
    }
    
    public System.Collections.IEnumerator LoadLevel() {
        LoadingOverlay.instance.Show();
        // One frame passes so the overlay is drawn before the level load starts.
        yield return null;
        Application.LoadLevel(this.levelID);
    }
}
