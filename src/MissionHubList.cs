/*
 * Shows a panel summarising the level's missions: each best score, the summed goals, and a message
 * on how close the total is to the next unlock. Start locks the level, waits for the mission
 * manager's first load, and totals scores and goals once. It then flies the GUI cube in and fades
 * the panel up. Closing runs in reverse through Kill: fade out, unlock the level, hide the cube,
 * destroy this object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GUI/Mission Hub List")]
public class MissionHubList : MonoBehaviour
{
    public Mission mission;

    // Use this for initialization
    public IEnumerator Start()
    {
        // The lock taken here is released in FlyCubeOut, after the panel has faded out.
        GameLevel.instance.LockOn();

        while(!MissionManager.instance.initialLoadComplete)
            yield return null;
        
        isLoaded = true;

        // Totals are computed once here, so scores earned while the panel is open do not change
        // them.
        missions = MissionManager.instance.GetMissionsAlphabetical();
        foreach(Mission mission in missions)
        {
            // A mission with no user score adds nothing to the total, but its goals still count
            // toward pointsGoalNormal and pointsGoalExpert.
            if(mission.info.scoresUser.Length > 0)
                pointsTotal += mission.info.scoresUser[0].score;
            
            pointsGoalNormal += mission.info.goalNormal;
            pointsGoalExpert += mission.info.goalExpert;
            
            if(mission.info.goalNormalComplete)
                countNormal++;
            
            if(mission.info.goalExpert != 0)
                countExpert++;
        }
        
        activeSkin = GameLevel.instance.GetSkin();
        
        StartCoroutine(FlyCubeIn());
    }
    
    public Rect winPlacement = new Rect(275, 150, 450, 360);
    public Texture2D goalNormalIcon;
    public Texture2D goalExpertIcon;
    public Texture2D goalUnfinishedIcon;

    public Texture2D goalNormalIconLarge;
    public Texture2D goalExpertIconLarge;
    public Texture2D goalUnfinishedIconLarge;

    private bool isLoaded = false;
    private bool isMainPlayable = false;

    private Mission[] missions;

    private int pointsTotal = 0;
    private int pointsGoalNormal = 0;
    private int pointsGoalExpert = 0;

    private int countNormal = 0;
    private int countExpert = 0;

    private float fade = 0.0f;
    private bool closing = false;
    
    public void OnGUI()
    {
        if(!isLoaded)
            return;

        GUI.skin = activeSkin;
        GUI.matrix = Global.instance.guiMatrix;

        // Alpha is taken from fade, so everything drawn below appears and vanishes with FadeIn and
        // FadeOut; fade starts at 0, so the panel begins invisible.
        Color placeHolder = GUI.color;
        placeHolder.a = fade;
        GUI.color = placeHolder;
        
        GUILayout.BeginArea(winPlacement);
            HubInfo();
        GUILayout.EndArea();
    }
    
    private Rect winRect;
    private GUISkin activeSkin;
    
    public void HubInfo()
    {
        GUILayout.Label("Level Status", "mainheading");
        
        GUILayout.BeginHorizontal();

            GUILayout.Label("Goal:", "subheading");
            GUILayout.Space(5);

            GUILayout.BeginHorizontal();
                GUILayout.Label(goalExpertIcon, "goaltext");
                GUILayout.Label(pointsGoalExpert.ToString("n0"), "pointgoals");
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
                GUILayout.Label(goalNormalIcon, "goaltext");
                GUILayout.Label(pointsGoalNormal.ToString("n0"), "pointgoals");
            GUILayout.EndHorizontal();
 
            GUILayout.FlexibleSpace();

        GUILayout.EndHorizontal();
        
        GUILayout.Label(missions.Length + " missions are spread out over this area.  Complete each mission to unlock a passageway to a new level!");

        GUILayout.Label("Scores:", "subheading");
        
        foreach(Mission mission in missions)
        {

            GUILayout.BeginHorizontal();
            
                GUILayout.Space(17);
                // Each row shows the best user score with thousands separators, e.g. 12345 as
                // 12,345, and the icon for that mission's own goals.
                GUILayout.Label(string.Format("{0:#,0}", mission.info.GetBestScoreUser()), "iconprefix", GUILayout.Width(100));
                GUILayout.Label(GetIcon(mission.info), "icon");
                GUILayout.Label(mission.info.name, "listvalue");
                
                GUILayout.FlexibleSpace();
                
                // Only completed missions offer a Play button; the others show just score, icon
                // and name.
                if(mission.info.completed)
                {
                    if(GUILayout.Button("Play", "smallbutton", GUILayout.Width(80), GUILayout.Height(32)) && !closing)
                    {
                        // Starts the mission first, then closes the panel; Kill runs over several
                        // frames, and the buttons do nothing while the panel fades.
                        mission.TeleportBeginMission();
                        StartCoroutine(Kill());
                    }
                    GUILayout.Space(5);
                }
            
            GUILayout.EndHorizontal();
        }
        
        GUILayout.Space(10);
        
        GUILayout.BeginHorizontal();
            
            GUILayout.BeginVertical();
                GUILayout.Label(pointsTotal.ToString("n0"), "endpoints");
                GUILayout.Label(countNormal + " / " + missions.Length, "endtime");
            GUILayout.EndVertical();
            
            GUILayout.Space(3);
            
            GUILayout.Label(GetLargeIcon(pointsTotal, pointsGoalExpert, pointsGoalNormal), "goaltext");

            GUILayout.Space(3);
            
            string complete = string.Empty;
            
            // Picks the message by comparing the summed score with the summed goals; with goals
            // 1,000 and 2,000, a total of 800 reports 200 points away and a total of 1,500 asks
            // for 500 more.
            if (pointsTotal < pointsGoalNormal)
               complete = string.Format("Keep playing!  You're {0:#,0} points away from unlocking a new level.  Play more missions to increase score!", pointsGoalNormal - pointsTotal, pointsGoalNormal);
            else if (pointsTotal < pointsGoalExpert)
               complete = string.Format("Congrats!  You unlocked the new level.  Earn {0:#,0} more points for a second unlock. Replay missions for a better score!", pointsGoalExpert - pointsTotal, pointsGoalExpert);
            else
               complete = "Congrats!  You've totally mastered this level.  Play missions again for a better score, or move on to the next!";
               
            GUILayout.Label(complete);

            GUILayout.FlexibleSpace();
        
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();
        
        GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            
            // The closing flag makes a second click during the fade do nothing, so Kill starts
            // only once.
            if(GUILayout.Button("Return to Game", GUILayout.Width(200)) && !closing)
                StartCoroutine(Kill());
            
            GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        
        GUILayout.FlexibleSpace();
    }
    
    public IEnumerator FlyCubeIn()
    {
        // Show runs as a coroutine on the cube, and this waits for it to finish before the
        // emitters burst and the panel fades in.
        yield return GUICube.instance.StartCoroutine(GUICube.instance.Show());
        
        GUICube.instance.dreamEmitter.Emit();
        GUICube.instance.deathEmitter.Emit();
        
        yield return StartCoroutine(FadeIn());
    }
    
    public IEnumerator FlyCubeOut()
    {
        yield return StartCoroutine(FadeOut());
        
        // The level is unlocked once the panel is fully faded, before the cube has finished
        // hiding.
        GameLevel.instance.LockOff();
        yield return GUICube.instance.StartCoroutine(GUICube.instance.Hide());
    }
    
    public IEnumerator FadeIn()
    {
        // fade climbs by 2 per second, so reaching 1 takes about half a second (about 30 frames at
        // 0.0167 s); it stops early once closing is set so it cannot work against FadeOut.
        while(fade < 1.0f && !closing)
        {
            fade += Time.deltaTime * 2;
            yield return null;
        }
    }
    
    public IEnumerator FadeOut()
    {
        // Counts down from wherever FadeIn left fade, which may be below 1 if the panel was closed
        // early.
        while(fade > 0)
        {
            fade -= Time.deltaTime * 2;
            yield return null;
        }
    }
    
    public IEnumerator Kill()
    {
        closing = true;
        yield return StartCoroutine(FlyCubeOut());
        
        Destroy(gameObject);
    }
    
    Texture2D GetIcon(MissionInfo info)
    {
        return GetIcon(info.GetBestScoreUser(), info.goalExpert, info.goalNormal);
    }
    
    Texture2D GetIcon(int score, int goalExpert, int goalNormal)
    {
        // The expert goal is tested first, so a score reaching both goals gets the expert icon;
        // with goals 1,000 and 2,000, a score of 1,500 gives the normal icon and 900 the
        // unfinished one.
        if(score >= goalExpert)
            return goalExpertIcon;
            
        if(score >= goalNormal)
            return goalNormalIcon;
            
        return goalUnfinishedIcon;
    }
    
    
    Texture2D GetLargeIcon(int score, int goalExpert, int goalNormal)
    {
        if(score >= goalExpert)
            return goalExpertIconLarge;
            
        if(score >= goalNormal)
            return goalNormalIconLarge;
            
        return goalUnfinishedIconLarge;
    }
}
