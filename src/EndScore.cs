using UnityEngine;

public class EndScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reads the count once, when this object starts.
		GetComponent<TextMesh>().text = Game.levelsCompleted.ToString();
	}
};
