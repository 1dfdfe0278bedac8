/*
 * Puts an object on the radar by its type and updates it through the _MissionStart and _MissionEnd
 * handlers. Starts, Apatosaurus and objectives appear at once. When a mission starts, start
 * markers leave and that mission's end marker appears. When it ends, start markers return and end
 * and objective markers leave.
 */
using UnityEngine;
using System;

[AddComponentMenu("GUI/Radar/Radar Object")]
[Serializable]
public class RadarObject : MonoBehaviour
{	
	public Material blipMaterial;
	public Renderer arrowBlip;
	
	public RadarObjectTypes objectType;
	
	private Transform myTransform;
	
	public void Start()
	{	
		myTransform = transform;
		
		Messenger.instance.Listen( "mission", this);
		
		if( !RadarDisplay.instance) return;
		
		if( objectType == RadarObjectTypes.MissionStart ||
			objectType == RadarObjectTypes.Apatosaurus ||
			objectType == RadarObjectTypes.MissionObjective)
		{
			RadarDisplay.instance.registerObject(this);
		}
	}
	
	public Transform getTransform()
	{
		return myTransform;
		
	}
	
	public void _MissionEnd( MessageMissionEnd msg)
	{
		if( !RadarDisplay.instance) return;
		
		switch(objectType)
		{
		case RadarObjectTypes.Apatosaurus:
			return;
			
		case RadarObjectTypes.MissionStart:
			RadarDisplay.instance.registerObject(this);
			break;
			
		case RadarObjectTypes.MissionEnd:
			RadarDisplay.instance.unregisterObject(this);
			break;
			
		case RadarObjectTypes.MissionObjective:
			RadarDisplay.instance.unregisterObject(this);
			break;
		}
	}
	
	public void _MissionStart( MessageMissionStart msg)
	{
		if( !RadarDisplay.instance) return;
		
		// Compares the Mission on this object's root with the message's mission, so only the
		// matching end marker appears.
		var isMyMission = myTransform.root.GetComponent( typeof( Mission)) == msg.mission;
				
		switch(objectType)
		{
		case RadarObjectTypes.Apatosaurus:
			return;
			
		case RadarObjectTypes.MissionStart:
			RadarDisplay.instance.unregisterObject(this);
			break;
			
		case RadarObjectTypes.MissionEnd:
			if( isMyMission)
				RadarDisplay.instance.registerObject(this);
			break;
			
		case RadarObjectTypes.MissionObjective:
			return;				
		}
	}
}
