using UnityEngine;

public class Notifier : MonoBehaviour {
	
	private float scale;
	private int count;
	private float xScale;
	private float yScale;
	private float zScale;
	/// <summary>
	/// Update grows the scale by 0.001 per frame and hides the text after 1001 frames, at about
	/// 1.0.
	/// </summary>
	private float timeThreshold = 1000;

	void Start()
	{
		renderer.enabled = false;
	}

	public void WriteOnScreen(string message)
	{
		
		ResetScore();
		// This scale lasts one frame, because Update then sets it from scale.
		transform.localScale = new Vector3 (0.05f, 0.05f, 0.05f);
		GetComponent<TextMesh> ().text = message;
		renderer.enabled = true;
		
	}

	void ResetScore()
	{
		count = 0;
		scale = 0;
	}

	// Update is called once per frame
	void Update () {

		// The timing counts frames, so how long it lasts depends on the frame rate.
		if (count > timeThreshold) 
		{
			ResetScore();
			renderer.enabled = false;
		}
		else 
		{
			ScalingScore();
		}

		
	}

	void ScalingScore()
	{
		count++;
		scale += 0.001f;
		transform.localScale = new Vector3 (scale, scale, scale);
		
	}
}
