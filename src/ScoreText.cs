using UnityEngine;

/*
	ScoreText
		Mainly used to describe score events.  When two or more combo events of
		the same (or none) variant type hit, this data is used for display and
		messages and stuff.
		
		THIS IS NOT a storage of any kind for points or anything like that.
*/

[System.Serializable]
public class ScoreText
{
	/// <summary>
	/// The type and variant together form the lookup key "type-variant".
	/// </summary>
	public string type;
	public string variant;
	public string description;
	public string extra;
}
