/// <summary>
/// One pickup that the bronto collects by entering its trigger, if the active dimension allows it.
/// Collecting leaves a particle burst, sets both flags, and sends a CollectItem message to the root
/// object. It then hides this object and activates an optional successor, so pickups can form a
/// chain.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Gameplay Logic/Collectibles/Collectible")]
public class Collectible : UnityEngine.MonoBehaviour
{
	public CollectibleDimension dimension;
	public int id;
	public bool collected = false;
	public bool collectedThisGame = false;
	
	[UnityEngine.HideInInspector]
	public Collectible nextCollectible;
	
	public UnityEngine.GameObject collectParticles;
	
	private UnityEngine.GameObject notifyObject;
	
	public void Start()
	{
		notifyObject = this.transform.root.gameObject;
	}
	
	public void OnTriggerEnter(UnityEngine.Collider col)
	{
		// make sure we only do stuff in appropriate dimensions
		if (dimension == CollectibleDimension.Dream && GameLevel.instance.activeDimension == Dimensions.blue)
			return;
		// Dream items do nothing in the blue dimension and Death items do nothing in the red. Both
		// items work in either.
		if (dimension == CollectibleDimension.Death && GameLevel.instance.activeDimension == Dimensions.red)
			return;
		
		if (GameLevel.instance.bronto.IsBrontoCollider(col))
			this.Collect();
	}
	
	public void Collect()
	{
		// Detaching the children before destroying the copy leaves the particle children in the
		// scene at this spot.
		UnityEngine.GameObject collectCopy = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(collectParticles, this.transform.position, UnityEngine.Quaternion.identity);
		collectCopy.transform.DetachChildren();
		UnityEngine.Object.Destroy(collectCopy);
		
		collectedThisGame = true;
		collected = true;
		// A component on the root with a CollectItem method, such as FruitManager's, receives this
		// collectible.
		notifyObject.SendMessage("CollectItem", this);
		
		// regardless, hide it
		this.gameObject.SetActiveRecursively(false);
		
		// and if applicable, activate its successor
		if (nextCollectible)
			nextCollectible.gameObject.SetActiveRecursively(true);
	}
	
	public string GetDimensionName()
	{
		// Returns null for any dimension value other than the three listed.
		string dimensionName = null;
		
		if (dimension == CollectibleDimension.Both)
			dimensionName = "Both";
		else if (dimension == CollectibleDimension.Dream)
			dimensionName = "Dream";
		else if (dimension == CollectibleDimension.Death)
			dimensionName = "Death";
		
		return dimensionName;
	}
}
