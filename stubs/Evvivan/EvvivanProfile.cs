// Stand-in for the maker's web services: a player's profile, values kept for the run.
using System.Collections.Generic;
using UnityEngine;

public class EvvivanProfile
{
	// Only a registered account is online; the guest is not.
	public bool online = false;
	public string name;
	
	private Dictionary<string, string> values = new Dictionary<string, string>();
	
	public EvvivanProfile(string name)
	{
		this.name = name;
	}
	
	public string GetString(string key, string defaultValue)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : defaultValue;
	}
	
	public void SetString(string key, string value)
	{
		values[key] = value;
	}
	
	public void DebugPrint()
	{
		string text = "Profile " + name + (online ? " (online)" : " (offline)");
		foreach (KeyValuePair<string, string> pair in values)
			text += "\n" + pair.Key + " = " + pair.Value;
		Debug.Log(text);
	}
}
