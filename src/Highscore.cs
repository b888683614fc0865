/*
 * Shows the stored high score on this object's TextMesh at start, or 1 when none is saved yet.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Highscore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	  	
		
		string key = "highscore";
		if (PlayerPrefs.HasKey (key))
		{
			GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt(key);
		}
		else
		{
			GetComponent<TextMesh>().text = "" + 1;
		}
		
	}
	
}
