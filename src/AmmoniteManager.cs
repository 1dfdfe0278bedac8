using UnityEngine;
using System.Collections;


[AddComponentMenu("Gameplay Logic/Ammonites/Ammonite Manager")]
[System.Serializable]
public class AmmoniteManager : MonoBehaviour
{
	public int desiredNumber = 50;
	public float emptySpaceRadius = 4f;	
	public float spawnDistance = 150;
	public float maxScale = 4f;
	
	public Ammonite ammonitePrefab;
	
	private ArrayList ammonites = new ArrayList();

	public static AmmoniteManager instance;	
	
	
	public void Awake()
	{		
		if (AmmoniteManager.instance != null)
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		
		instance = this;
	}
	
	public void Update()
	{		
		// don't do anything till we have the bronto
		if (!GameLevel.instance.bronto)
			return;
		
		// move
		foreach (Ammonite ammonite in ammonites.ToArray())
		{			
			// A ragdolled (destroyed) ammonite leaves the list, so that Spawn replaces it.
			if (!ammonite)
				ammonites.Remove(ammonite);
			// Creatures more than spawnDistance from the bronto are moved to a fresh free spot
			// near it instead of being destroyed.
			else if ((ammonite.transformC.position - GameLevel.instance.bronto.transformC.position).sqrMagnitude > (spawnDistance * spawnDistance))
			{
				var targetLocation = FindFreeLocation();
				ammonite.transformC.position = targetLocation;
				ammonite.SwimRandomly();
			}
		}
		
		// spawn
		Spawn(desiredNumber - ammonites.Count);
	}
	
	
	// methods
	public void Spawn(int number)
	{
		for (int i = 0; i < number; i++)
		{			
			var targetLocation = FindFreeLocation();
			
			Ammonite am = (Ammonite)Instantiate(ammonitePrefab, targetLocation, Random.rotation);
			// Scale is multiplied by a random factor between 1 and maxScale.
			am.transform.localScale = am.transform.localScale * Random.Range(1f, maxScale);
			am.transform.parent = transform;
			ammonites.Add(am);
		}
	}
	
	
	private Vector3 FindFreeLocation()
	{
		Vector3 location;

		// search until a free location is found			
		while (true)
		{
			// spawn at random location, but near Bronto
			location = Random.insideUnitSphere * spawnDistance + GameLevel.instance.bronto.transformC.position;
            
			// check to ensure we are not too close to another
			if (CheckLocationFree(location))
				break;
		}
		
		return location;
	}
	
	
	private bool CheckLocationFree(Vector3 loc)
	{
		// Any collider at all within emptySpaceRadius, the bronto's or a creature's included,
		// makes the spot unusable.
		Collider[] colliders = Physics.OverlapSphere(loc, emptySpaceRadius);
		if (colliders.Length > 0)
			return false;
		return true;
	}
	
}
