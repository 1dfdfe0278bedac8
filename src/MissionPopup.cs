/*
 * Shows a name popup for this object's mission when the bronto's trigger comes within the level's
 * popup distance of the mission start, no mission is active and the GUI cube is hidden.
 * FixedUpdate creates and registers one popup when all three hold, and flags it for removal when
 * any fails or no bronto is known.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GUI/Popup/Mission Popup")]
public class MissionPopup : MonoBehaviour
{
    Transform startTransform;
    
    // Use this for initialization
    public IEnumerator Start()
    {
        missionC = (Mission)gameObject.GetComponent(typeof(Mission));
        transformC = transform;
        
        if(!missionC)
        {
            Debug.LogError("Mission Component not found!", this);
            enabled = false;
            yield break;
        }
        
        Messenger.instance.Listen("bronto", gameObject);
        
        // Waits one frame before reading the start position, so the Start calls of the first frame
        // have run.
        yield return null;
        
        startTransform = missionC.startTriggerPosition;
    }
    
    Mission missionC;
    Transform transformC;
    Transform brontoC;
    GUIContent content = new GUIContent();
    
    PopupData popupData;
    
    public void _BrontoSpawn()
    {
        brontoC = GameLevel.instance.bronto.trigger.transform;
    }
    
    public void FixedUpdate()
    {
        if(!startTransform) return;
        
        if(!brontoC)
        {
            if(popupData != null)
            {
                popupData.destroy = true;
                popupData = null;
            }
            
            return;
        }
        
        content.text = missionC.info.name.ToUpper();
        
        // Compares squared distances to avoid a square root; a popup distance of 5 means a squared
        // gap under 25.
        if( (startTransform.position - brontoC.position).sqrMagnitude < GameLevel.instance.popupDistance * GameLevel.instance.popupDistance
            && GameLevel.instance.activeMission == null
            && GUICube.instance.hidden)
        {
            if(popupData == null)
            {
                popupData = new PopupData(startTransform, content);
                Popup.instance.RegisterPopup(popupData);
            }
        }
        else if(popupData != null)
        {
            // Dropping the reference lets a fresh popup be registered when the conditions hold
            // again.
            popupData.destroy = true;
            popupData = null;
        }
    }
}
