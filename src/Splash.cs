using UnityEngine;

public class Splash : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		// The splash stays on screen for one second before the menu loads.
		Invoke("LoadMenu", 1.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void LoadMenu()
	{
		Application.LoadLevel ("Menu");
	}
}
