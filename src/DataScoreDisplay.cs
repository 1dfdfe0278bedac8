using System;
using UnityEngine;


/// <summary>
/// One named line in a score breakdown.
/// </summary>
[System.Serializable]
public class DataScoreDisplay : IComparable
{
	public string text;
	public int score = 0;
	public int possibleScore = 0;
	/// <summary>
	/// One unless the four-argument constructor sets it.
	/// </summary>
	public int multiplier = 1;
	
	// It didn't like the new feature so I needed to do this
	public DataScoreDisplay(string text, int score)
	{
		// possibleScore stays 0 and multiplier stays 1 unless later constructors set them.
		this.score = score;
		this.text = text;
	}
	
	// It didn't like the new feature so I needed to do this
	public DataScoreDisplay(string text, int score, int possibleScore)
	{
		this.score = score;
		this.text = text;
		this.possibleScore = possibleScore;
	}
	
	// It didn't like the new feature so I needed to do this
	public DataScoreDisplay(string text, int score, int possibleScore, int multiplier)
	{
		this.score = score;
		this.text = text;
		// Setting possibleScore here also leaves the multiplier at its default of 1.
		this.possibleScore = possibleScore;
		this.multiplier = multiplier;
	}
	
    // Sort
    public int CompareTo(object obj)
    {
        // Cast
        DataScoreDisplay other = (DataScoreDisplay)obj;
        
        // Do it
        return other.score - score;
    }
}
