/*
 * Turns a tap on Android or iOS, or a left click in the Windows editor or web player, into a
 * raycast from the main camera. The tag of the collider hit picks the button, which gets
 * buttonTexture as pressed feedback and after half a second loads a scene, opens a page or quits.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public Texture buttonTexture;

	// Update is called once per frame
	void Update () {
		// Other platforms get no input handling here.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0) 
			{
				
				// Only the first finger's Began phase counts, so a held touch fires once.
				if(Input.GetTouch(0).phase == TouchPhase.Began) 
				{
					
					checkTouch(Input.GetTouch(0).position);
				}
			} 
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				checkTouch(Input.mousePosition);
			}
		}
	}
	void checkTouch(Vector3 pos)
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(pos);
		
		// Colliders with any other tag are ignored.
		if (Physics.Raycast(ray, out hit)) 
			
		{
			if(hit.collider.gameObject.tag == "MenuButton")
			{
				hit.collider.gameObject.renderer.material.mainTexture = buttonTexture;
				Debug.Log("MenuButton Clicked");
				// Invoke resolves each handler by method name, so renaming one breaks its button
				// without a compile error; the delay lets the pressed texture show before the
				// scene changes.
				Invoke("LoadMenu", 0.5f);
			}
			else if (hit.collider.gameObject.tag == "PlayButton")
			{
				hit.collider.gameObject.renderer.material.mainTexture = buttonTexture;
				Debug.Log("Play Clicked");
				Invoke("LoadLevel", 0.5f);
			}
			else if (hit.collider.gameObject.tag == "MoreGamesButton")
			{
				hit.collider.gameObject.renderer.material.mainTexture = buttonTexture;
				Debug.Log("MoreGamesButton Clicked");
				Invoke("LoadMoreGames", 0.5f);
			}
			else if (hit.collider.gameObject.tag == "QuitButton")
			{
				hit.collider.gameObject.renderer.material.mainTexture = buttonTexture;
				Debug.Log("Quit Clicked");
				Invoke("QuitApp", 0.5f);
			}
			else if (hit.collider.gameObject.tag == "ControlButton")
			{
				hit.collider.gameObject.renderer.material.mainTexture = buttonTexture;
				Invoke("LoadControls", 0.5f);
			}
			else if (hit.collider.gameObject.tag == "CreditsButton")
			{
				hit.collider.gameObject.renderer.material.mainTexture = buttonTexture;
				Invoke("LoadCredits", 0.5f);
			}

		}
	}

	void LoadMoreGames()
	{
		Application.OpenURL("http://moregames.example/");
	}

	void LoadControls()
	{
		Application.LoadLevel ("Controls");
	}

	void LoadCredits()
	{
		Application.LoadLevel ("Credits");
	}

	void LoadMenu()
	{
		Application.LoadLevel ("Menu");
	}

	void QuitApp()
	{
		Application.Quit ();
	}
	void LoadLevel()
	{
		Application.LoadLevel ("Level");
	}
}
