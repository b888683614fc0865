/*
 * Drives a TextMesh level label: StartLevelTextManager caches the color, multiplies the current
 * scale by half the ratio and writes the level, and isFailed swaps in a red or green result
 * message.
 */
using UnityEngine;

public class Levels : MonoBehaviour {

	private string levelRoman;
	private Color defaultColor;

	public void StartLevelTextManager(int level, float scaleRatio)
	{
		defaultColor = GetComponent<TextMesh>().color;
		// Example: local scale 2 with ratio 0.5 becomes 2 × 0.5 × 0.5 = 0.5 on each axis.
		transform.localScale = new Vector3 (transform.localScale.x * scaleRatio * 0.5f, transform.localScale.y * scaleRatio * 0.5f, transform.localScale.z * scaleRatio * 0.5f);
		
		GetComponent<TextMesh>().text = "Level " + level;
	}

	public void isFailed(bool failed)
	{
		if (failed) 
		{
			GetComponent<TextMesh>().color = Color.red;
			GetComponent<TextMesh>().text = "Level Down";
		} 
		else
		{
			GetComponent<TextMesh>().color = Color.green;
			GetComponent<TextMesh>().text = "Level Up";
		}
	}

	private void UpdateLevelTextManager(int level)
	{
		GetComponent<TextMesh>().text = "Level " + level;
	}

}
