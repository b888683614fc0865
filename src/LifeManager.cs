/*
 * Counts lives from 3 and writes the count to a TextMesh every frame; DecreaseLife flashes the
 * text red for one second.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {

	private int life;
	private Color defaultColor;

	void Start()
	{
		defaultColor = GetComponent<TextMesh>().color;
		life = 3;
	}

	public int GetLife()
	{
		return life;
	}

	private void ResetLife()
	{
		life = 3;
	}

	public void DecreaseLife()
	{
		GetComponent<TextMesh>().color = Color.red;
		life--;
		// Invoke finds ResetColor by name, so renaming it silently stops the color from being
		// restored.
		Invoke ("ResetColor", 1.0f);
	}

	private void ResetColor()
	{
		GetComponent<TextMesh>().color = defaultColor;
	}

	// Update is called once per frame
	void Update () 
	{
		if (life == 3)
			GetComponent<TextMesh>().text = "x 3";
		else if (life == 2)
			GetComponent<TextMesh>().text = "x 2";

		if (life == 1)
			GetComponent<TextMesh>().text = "x 1";
	}


}
