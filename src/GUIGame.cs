using UnityEngine;

/// <summary>
/// Survives scene loads, plays the music and handles taps or clicks on the pause, music and quit
/// buttons.
/// </summary>
public class GUIGame : MonoBehaviour {
	
	public Texture backGroundTexture;
	
	//Sound Buttons
	public Texture soundTexture;
	public Texture noSoundTexture;
	
	//Pause Condition
    private bool isPauseOn = false;
    
    //Pause Menu Style
    public GUIStyle guiButtons;
	
	//Button Prefabs
	public GameObject PrefabMusic;
	public GameObject PrefabQuit;
	public GameObject PrefabRestart;
	
	//Buttons
	private GameObject Music;
	private GameObject Quit;
	private GameObject Restart;
	
	//Levels check
	public static int levels = 0;
	
	/// <summary>
	/// Static, so the mute choice carries over to new instances and scenes.
	/// </summary>
	public static bool isMute = false;
	
    //Gameplay Instance Variables
	public Game PrefabGameManager;
	private Game GameManager;
	
	void Awake () 
	{
		//Do not destroy this object on load
    	DontDestroyOnLoad(this);
        // Playback begins here. Start then sets the volume from isMute.
        audio.Play();
	}
	
	void Start()
	{	
		//Istantiating Prefabs
		this.Music = Instantiate(this.PrefabMusic) as GameObject;
		this.Quit  = Instantiate(this.PrefabQuit) as GameObject;
		
		//Setting ACTIVE the GameObjects in his Game
		
		this.Music.SetActive(true);
		this.Quit.SetActive(true);
		
		this.GameManager = Instantiate (this.PrefabGameManager) as Game;
		
		//Initializing Audio and Sound
        if (isMute == true)
        {
           audio.volume = 0;
			this.Music.renderer.material.mainTexture = this.noSoundTexture;
		}
		else
		{
           audio.volume = 100;
			this.Music.renderer.material.mainTexture = this.soundTexture;
		}
		
		setGameObjectsActive();
	}
	
	void setGameObjectsActive()
	{
		//The pause menu's buttons show only while paused
		this.Music.SetActive(isPauseOn);
		this.Quit.SetActive(isPauseOn);
	}
	
	void LoadLevel()
	{
		Application.LoadLevel("Menu");
	}
	
	void Update()
	{
		//Check The Buttons Presses
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//if the screen has any touch input
			if (Input.touchCount > 0)
			{
				//get the first touch
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					// Only the first frame of a touch counts, so a held finger toggles a button
					// once.
					checkTouch(Input.GetTouch(0).position);
				}
			}
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor  || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			//if the mouse button is pressed
			if (Input.GetMouseButtonDown(0))
			{
				checkTouch(Input.mousePosition);
			}
		}
		
		//Check if the time is over
		if (GameManager.isTimeOver || GameManager.isGoalFound)
		{
			//Saving the points
			levels = Game.levelsCompleted;
			
			//Stop Audio
			audio.Stop();
		}
	}
	
	/// <summary>
	/// Casts a ray from the main camera through the screen point. Only the first collider hit is
	/// checked.
	/// </summary>
	void checkTouch(Vector3 pos)
	{
		//we create a ray
		Ray ray = Camera.main.ScreenPointToRay(pos);

		//What the ray hits
		RaycastHit hit;
		
		//Shoot a ray
		if(Physics.Raycast(ray, out hit) == true)
		{
			//if pause button
			if(hit.collider.gameObject.tag == "PauseButton")
			{
				//Toggle pause
				if(isPauseOn == true)
				{
					isPauseOn = false;
					setGameObjectsActive();
				}
				else
				{
					isPauseOn = true;
					setGameObjectsActive();
				}
			}
			//If Sound ON or OFF 
			else if(hit.collider.gameObject == Music)//If it is activated...
			{
				if(isMute == false)
				{
					Debug.Log("No Music is clicked");
					hit.collider.gameObject.renderer.material.mainTexture = this.noSoundTexture;
					this.audio.volume = 0;
					isMute = true;
				}
				else
				{
					Debug.Log("Music is clicked");
					hit.collider.gameObject.renderer.material.mainTexture = this.soundTexture;
					this.audio.volume = 100;
					isMute = false;
				}
			}
			else if(hit.collider.gameObject == Quit)//If it is activated...
			{
				
				this.isPauseOn = false;
				// The static flag stays true after quitting, so the next GUIGame starts silent
				// with the no-sound texture.
				isMute = true;
				this.audio.Stop();
				
				//Load Menu Level
				Application.LoadLevel("Menu");
			}
		}
	}
}
