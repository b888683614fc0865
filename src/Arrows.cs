/*
 * Shows one of five arrow textures on this object's renderer, fades it in, then fades it out after
 * a delay. Each direction method swaps the texture and calls FadeInAndOut. That runs the
 * FadeSequence coroutine forward and schedules its reverse. Each fade first stops any running
 * coroutine, so only one fade sets the alpha at a time.
 */
using UnityEngine;
using System.Collections;
 
public class Arrows : MonoBehaviour 
{
	private float scaleRatio;
	
	public Texture up;
	public Texture down;
	
	public Texture left;
	public Texture right;
	
	public Texture wrong;
	
	public float fadeDelay = 0.5f;
	public float fadeTime = 0.5f;
	public bool fadeInOnStart = true;
	public bool fadeOutOnStart = true;
   
    bool logInitialFadeSequence;

	Color[] colors;
	
	void Start() 
	{
		//Disable the mesh
		renderer.enabled = false;
	}
	
	/// <summary>
	/// Multiplies the current scale, so repeated calls compound: a ratio of 2 applied twice gives
	/// four times the original size.
	/// </summary>
	public void StartArrowManager(float _scaleRatio){
		//setting the Ratio
		scaleRatio = _scaleRatio;
		
		//settig the arrow scale
		transform.localScale = new Vector3(transform.localScale.x*scaleRatio,transform.localScale.y*scaleRatio,transform.localScale.z*scaleRatio);
	}
	
	public void Up()
	{
		//setting the texture
		renderer.enabled = false;
		// The renderer stays hidden until FadeSequence re-enables it.
		renderer.material.mainTexture = up;
		
		//Fades the mesh in
		FadeInAndOut();
	}
	
	public void Down()
	{
		//setting the texture
		renderer.enabled = false;
		renderer.material.mainTexture = down;
		
		//Fades the mesh in
		FadeInAndOut();
	}
	
	public void Right()
	{
		//setting the texture
		renderer.enabled = false;
		renderer.material.mainTexture = right;
		
		//Fades the mesh in
		FadeInAndOut();
	}
	
	public void Left()
	{
		//setting the texture
		renderer.enabled = false;
		renderer.material.mainTexture = left;
		
		//Fades the mesh in
		FadeInAndOut();
	}
	
	public void Wrong()
	{
		//setting the texture
		renderer.enabled = false;
		renderer.material.mainTexture = wrong;
		
		//Fades the mesh in
		FadeInAndOut();
	}
	
	/// <summary>
	/// GetComponentsInChildren includes this object's own renderer; with no renderers the result is
	/// 0.
	/// </summary>
	float MaxAlpha()
	{	//	Returns the highest alpha of the child materials
        float a = 0f;  
        Renderer[] r = GetComponentsInChildren<Renderer>();
        foreach (Renderer o in r)
        {
            a = Mathf.Max(a, o.material.color.a);
        }
        return a;
    }

    /// <summary>
    /// A negative time means fade out: the speed 1/time is then negative, so alpha falls each
    /// frame. With fadeTime 0.5 the speed is 2 per second, about 30 frames at 60 fps.
    /// </summary>
    IEnumerator FadeSequence(float fadingOutTime)
    {
        bool fadingOut = fadingOutTime < 0.0f;
        float fadingOutSpeed = 1.0f / fadingOutTime;
         
        Renderer[] rendererObjects = GetComponentsInChildren<Renderer>();

		// Cached only once, so the colors seen on the first fade cap the alpha of every later fade
		// through the Min below.
		if (colors == null)
		{
			colors = new Color[rendererObjects.Length];
			
			for(int i=0; i<rendererObjects.Length; i++)
			{
				colors[i] = rendererObjects[i].material.color;
			}	
		}
		
		for(int i=0; i<rendererObjects.Length; i++)
        {
			rendererObjects[i].enabled = true;			
		}
         
        // Starting from the current highest alpha lets a fade-out begin where the fade-in stopped
        // instead of jumping.
        float alphaValue = MaxAlpha();
         
        if (logInitialFadeSequence && !fadingOut)
        {
            alphaValue = 0.0f;
            logInitialFadeSequence = false;
        }

        // Fading in ends once alpha passes 1; fading out ends once it drops below 0.
        while ((alphaValue >= 0.0f && fadingOut) || (alphaValue <= 1.0f && !fadingOut))
        {
            alphaValue += Time.deltaTime * fadingOutSpeed;      
            for(int i=0; i<rendererObjects.Length; i++)
            {
                Color newColor;
				
				if(colors != null)
				{
            		newColor = colors[i];
				}
				else
				{
					newColor = rendererObjects[i].material.color;
				}
				
	            newColor.a = Mathf.Min(newColor.a, alphaValue);
                
                newColor.a = Mathf.Clamp(newColor.a, 0, 1);
				rendererObjects[i].material.SetColor("_Color", newColor);
					
			}
                yield return null;
        }
        
        // After a full fade-out the renderers are hidden as well, not just transparent.
        if (fadingOut) 
		{
			for(int i=0; i<rendererObjects.Length; i++)
        	{
				rendererObjects[i].enabled = false;			
			}
		}
           
    }

    public void FadeIn()
    {   
        FadeIn(fadeTime);
    }
	
	public void FadeInAndOut()
    {
       FadeIn(fadeTime);
	   // FadeOut stops all coroutines, so a fade-in still running after fadeDelay is cut short.
	   Invoke("FadeOut", fadeDelay);
    }

    public void FadeOut()
    {   
        FadeOut(fadeTime);
    }

    void FadeIn(float newFadeTime)
    {
        // Stopping first keeps two fades from writing alpha in the same frame.
        StopAllCoroutines();
		StartCoroutine("FadeSequence", newFadeTime);
    }

    void FadeOut(float newFadeTime)
    {       
        StopAllCoroutines();
        StartCoroutine("FadeSequence", -newFadeTime);
    }
}
