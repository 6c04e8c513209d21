/*
 * Serializable holder for one score, starting at zero when constructed.
 */
using UnityEngine;

[System.Serializable]
public class HighScore  {
	
	public int score;
	
	public HighScore(){
		score = 0;
	}

}
