/*
 * Sets up one grid tile from a type string and fades its renderers' alpha with a coroutine.
 * StartObject picks texture, walkability and check flags, while SetOccupied and Reset switch it
 * between current and path states. Every fade runs through FadeSequence, where the sign of the
 * time picks the direction, and each new fade stops the running one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tile : MonoBehaviour {
	
	public Texture path;
	public Texture wall;
	public Texture walked;
	public Texture goal;
	public Texture start;
	public Texture check;
	public Texture current;
	public Texture grave;
	public bool isWalkable;
	public bool isTouched;
	public bool isChecked;
	public bool isCheckTile;
	public int posX;
	public int posY;
	private string type;
	public float fadeTime;
	public float fadeDelay = 0.5f;
	public bool fadeInOnStart = true;
	public bool fadeOutOnStart = true;
	private bool logInitialFadeSequence;
	private Color[] colors;
		
		
	// Use this for initialization
	void Start () 
	{
		
	}
		
	/// <summary>
	/// The type string also becomes the GameObject name, which SetMaterial checks to keep the start
	/// texture; an unmatched type only sets position, scale and the cleared flags.
	/// </summary>
	public void StartObject(string typeOfTile, int x, int y, float scaleRatio, float fadingGameTime)
	{
		fadeTime = fadingGameTime;
		transform.localScale = new Vector3 (scaleRatio, scaleRatio, scaleRatio);
		posX = x;
		posY = y;
		name = typeOfTile;
		isTouched = false;
		isCheckTile = false;
		isChecked = false;
		switch (typeOfTile) 
		{
			case "path":
				renderer.material.mainTexture = path;
				FadeOut();
				isWalkable = true;
				break;
			
			case "wall":
				renderer.enabled = false;
				isWalkable = false; 
				break;
				
			case "goal":
				renderer.material.mainTexture = goal;
				isWalkable = true;
				break;
				
			case "start":
				isWalkable = true;
				renderer.material.mainTexture = start;
				break;

			case "check":
				isCheckTile = true;
				isWalkable = true;
				renderer.material.mainTexture = check;
				break;

			case "grave":
				isCheckTile = true;
				renderer.material.mainTexture = grave;
				break;
			
		}
	}

	/// <summary>
	/// Setting isTouched makes later FadeOut calls do nothing, and FadeIn is skipped on check
	/// tiles.
	/// </summary>
	public void SetOccupied()
	{
		SetMaterial ("current");
		isWalkable = false;
		isTouched = true;
		FadeIn ();
	}

	public void SetMaterial(string material)
	{
		if (material == "walked" && name != "start")
			renderer.material.mainTexture = walked;
		else if (material == "current" && name != "start")
			renderer.material.mainTexture = current;

	}

	public void Reset(float fadingGameTime)
	{
		fadeTime = fadingGameTime;
		FadeInAndOut ();
		isWalkable = true;
		isTouched = false;
		renderer.material.mainTexture = path;
	}

	private float MaxAlpha() {
		float alpha = 0f;
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers) {
			alpha = Mathf.Max(alpha, renderer.material.color.a);
	    }
	    return alpha;
	}

	/// <summary>
	/// A negative time fades out: speed turns negative, so alpha falls from the current maximum
	/// until below 0, then renderers are disabled. Example: time -0.5 gives speed -2, so at 60 fps
	/// alpha drops about 0.033 per frame.
	/// </summary>
	private IEnumerator FadeSequence(float fadingOutTime) 
	{
		bool fadingOut = fadingOutTime < 0;
	    float fadingOutSpeed = (1 / fadingOutTime);
	    	
	    Renderer[] rendererObjects = GetComponentsInChildren<Renderer>();

	    // Starting colors are captured on the first fade and reused, so every fade caps alpha
	    // against them rather than the last faded value.
	    if (colors == null) {
	    	colors = new Color[rendererObjects.Length];
	    	for (int i = 0; i < rendererObjects.Length; i++) {
	    		colors[i] = rendererObjects[i].material.color;
	    	}
	    }

	    // A finished fade-out leaves renderers disabled, so they are enabled again before any
	    // fade.
	    for (int i = 0; i < rendererObjects.Length; i++) {
	        rendererObjects[i].enabled = true;
	    }

		float alphaValue = MaxAlpha();
		if (logInitialFadeSequence && !fadingOut) {
			alphaValue = 0f;
			logInitialFadeSequence = false;	
		}

		while (alphaValue >= 0 && fadingOut || alphaValue <= 1 && !fadingOut) {
	        alphaValue += Time.deltaTime * fadingOutSpeed;
	        for (int i = 0; i < rendererObjects.Length; i++) {
				Color newColor = colors != null ? colors[i] : rendererObjects[i].material.color;
	            newColor.a = Mathf.Min(newColor.a, alphaValue);
	            newColor.a = Mathf.Clamp(newColor.a, 0, 1);
	            rendererObjects[i].material.SetColor("_Color", newColor);
	        }
	        yield return null;
	    }

	    if (fadingOut) {
			for (int i = 0; i < rendererObjects.Length; i++) {
	            rendererObjects[i].enabled = false;
	        } 
		}
	}

   public void FadeIn()
	{
		if (!isCheckTile)
			FadeIn (fadeTime);
	}

	public void FadeInAndOut()
	{
		FadeIn (fadeTime);
		// The public FadeOut is called by name after fadeTime, once the fade-in should be done,
		// and still skips touched tiles.
		Invoke ("FadeOut", fadeTime);
	}

	public void FadeOut()
	{
		if (!isTouched)
			FadeOut (fadeTime);
	}

 	private void FadeIn(float newFadeTime) {
		StopAllCoroutines();
	    StartCoroutine("FadeSequence", newFadeTime);
	}

	private void FadeOut(float newFadeTime) {
		StopAllCoroutines();
			StartCoroutine("FadeSequence", -newFadeTime);
	}
		
}
