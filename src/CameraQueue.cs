/// <summary>
/// Holds a static first-in, first-out list of camera highlight shots that CameraControl plays in
/// Objective mode. Each element names a point to look at, plus either an exact camera position or a
/// distance for a random start point. positionSet tells which of the two it has.
/// </summary>
[System.Serializable]
public class CameraQueueElement
{
	public UnityEngine.Vector3 target;
	public UnityEngine.Vector3 position;
	public float distance;
	public bool positionSet;
	public string text;
	
	public CameraQueueElement(UnityEngine.Vector3 target, float distance, string text)
	{
		this.target = target;
		this.distance = distance;
		this.text = text;
		positionSet = false;
	}
	
	public CameraQueueElement(UnityEngine.Vector3 target, UnityEngine.Vector3 position, string text)
	{
		this.target = target;
		this.position = position;
		this.text = text;
		positionSet = true;
	}
}

[System.Serializable]
public class CameraQueue
{
	/// <summary>
	/// Static, so the one list is shared by every caller.
	/// </summary>
	static System.Collections.ArrayList queue = new System.Collections.ArrayList();
	
	public static void Add(UnityEngine.Vector3 target, string text)
	{
		// Uses a default distance of 5 units.
		Add(target, text, 5.0f);
	}
	
	public static void Add(UnityEngine.Vector3 target, string text, float distance)
	{
		queue.Add(new CameraQueueElement(target, distance, text));
	}
	
	public static void Add(UnityEngine.Vector3 target, string text, UnityEngine.Vector3 position)
	{
		queue.Add(new CameraQueueElement(target, position, text));
	}
	
	public static CameraQueueElement NextInQueue()
	{
		// Removes and returns the oldest entry, or null when the list is empty. DoObjective takes
		// null as the end of the tour.
		if (queue.Count > 0)
		{	
			CameraQueueElement element = (CameraQueueElement)queue[0];
			queue.RemoveAt(0);
			return element;
		}
		else
			return null;
	}
	
	public static int Count()
	{
		return queue.Count;
	}
}
