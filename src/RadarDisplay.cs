/*
 * Keeps a radar of blips around a centre transform. A hashtable maps each registered object to its
 * spawned blip. Update turns the radar with the centre's heading, places each blip by horizontal
 * direction and distance, and picks an up, down or neutral arrow from the height difference.
 * Objects join and leave through registerObject and unregisterObject on the single instance made
 * in Awake.
 */
using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("GUI/Radar/Radar Display")]
[Serializable]
public class RadarDisplay : MonoBehaviour
{
	public float boundaryDistance = 100;
	public float radarRadius = 0.5f; 
	
	public bool followRotation = true;
	
	public Transform	centerTransform;
	
	public GameObject blipPrefab;
	
	public float blipHeight = 0.1f;
	
	public Material activeObjective;
	public Material inactiveObjective;
	public Material activeEnd;
	public Material inactiveEnd;
	
	public Material neutralArrow;
	public Material upArrow;
	public Material downArrow;
	
	public Vector3 arrowOffset = new Vector3( -10.0f, 0.0f, 0.0f);
    public float heightToShowArrowDirection = 10.0f;
	
	private Transform myTransform;
	
	private Hashtable trackedObjects;
	
	private Quaternion currentRotation = Quaternion.identity;
	
	//Singleton
	public static RadarDisplay instance = null;
	
	//Singleton
	public void Awake()
	{
		// A second copy disables itself and never builds its table, so only the first one tracks
		// objects.
		if(instance) {
			Debug.Log("There can only be one!");
			enabled = false;
		}
		else {
			instance = this;
			trackedObjects = new Hashtable();
			myTransform = transform;
		}	
	}
	
	public void Update()
	{
		if( centerTransform != null)
		{
			if( followRotation)
				currentRotation = this.calculateRadarRotation();
			else
				currentRotation = Quaternion.identity;
			
			myTransform.rotation = currentRotation;
			
			foreach( RadarObject radarObj in trackedObjects.Keys)
			{
				GameObject blip = trackedObjects[radarObj] as GameObject;
				
				blip.renderer.material = radarObj.blipMaterial;
				blip.transform.position = getBlipPosition(radarObj);
				
				if(radarObj.arrowBlip)
				{
					var distanceToRadarObject = Mathf.Abs(centerTransform.position.y - radarObj.getTransform().position.y);
					// Inside heightToShowArrowDirection the arrow is neutral; beyond it, up if the
					// object is higher, else down: with 10, 4 units above is neutral and 15 above
					// is up.
					if(heightToShowArrowDirection > distanceToRadarObject)
					{
						radarObj.arrowBlip.material = neutralArrow;
					}
					else if(centerTransform.position.y < radarObj.getTransform().position.y)
					{
						radarObj.arrowBlip.material = upArrow;
					}
					else
					{
						radarObj.arrowBlip.material = downArrow;
					}
				}
			}
		}
	}
	
	public Vector3 getBlipPosition(RadarObject radarObj)
	{
		if( centerTransform != null)
		{
			var v = radarObj.getTransform().position - centerTransform.position;
			
			// Fix potential errors
			if( v == Vector3.zero) v = Vector3.forward * 0.001f;	
			// Height is dropped so only the horizontal offset sets heading and distance.
			v.y = 0;
			
			// Clamp and set the Z
			float z = Mathf.Clamp01( v.magnitude / boundaryDistance) * radarRadius;
			
			// Get the rotation
			Quaternion rotation = Quaternion.FromToRotation( Vector3.forward, v);
			var tempRot = rotation.eulerAngles;
			
			// Reset stuff
			tempRot.x = 0;
			rotation.eulerAngles = tempRot;
			
			tempRot = rotation.eulerAngles;
			tempRot.z = 0;
			rotation.eulerAngles = tempRot;
			
			//Add height and relative to transform
			return ((currentRotation * rotation) * new Vector3(0, blipHeight, z)) + myTransform.position;
		}
		else
		{
			return new Vector3(0, blipHeight, 0) + myTransform.position;
		}
	}
	
	public Quaternion calculateRadarRotation()
	{
		Vector3 fwd = centerTransform.forward;
		fwd.y = 0;
			
		// Get the rotation
		Quaternion rotation = Quaternion.FromToRotation( fwd, Vector3.forward);
		var tempRot = rotation.eulerAngles;
		
		// Reset stuff
		tempRot.x = 0;
		rotation.eulerAngles = tempRot;
		
		tempRot = rotation.eulerAngles;
		tempRot.z = 0;
		rotation.eulerAngles = tempRot;
		
		return rotation;
	}
	
	public void registerObject(RadarObject radarObj)
	{
		// Registering an object twice is ignored.
		if(!trackedObjects.Contains(radarObj))
		{
			GameObject blip = Instantiate(blipPrefab, getBlipPosition(radarObj), Quaternion.Euler(0.0f, 180, 0.0f)) as GameObject;
			// Every type but Apatosaurus gets a second child blip, scaled 1.5 and shifted by
			// arrowOffset, used as its height arrow.
			if(radarObj.objectType != RadarObjectTypes.Apatosaurus)
			{
				GameObject arrowBlip = Instantiate(blipPrefab, getBlipPosition(radarObj), Quaternion.Euler(0.0f, 180, 0.0f)) as GameObject;
				arrowBlip.transform.parent = blip.transform;
				arrowBlip.transform.localPosition += arrowOffset;
				arrowBlip.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				
				radarObj.arrowBlip = arrowBlip.renderer;
			}
			
			trackedObjects.Add(radarObj, blip);
			blip.renderer.material = radarObj.blipMaterial;
		}
	}
	
	public void unregisterObject(RadarObject radarObj)
	{
		Destroy(trackedObjects[radarObj] as UnityEngine.Object);
		trackedObjects.Remove(radarObj);
	}
}
