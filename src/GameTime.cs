/*
 * Counts down the level's seconds on a TextMesh, one per second, holding for one second at the
 * start of every level after the first. Under five seconds it blinks every half second, and at
 * zero IsTimeOver turns true for Game to poll.
 */
using UnityEngine;

public class GameTime : MonoBehaviour {

	public bool isMute;
	private bool blink;
	private float lastTime;
	private float betweenTime ;
	private string text;
	private float timeTmp;
	private int time;
	private Vector3 originalScale ;
	private bool isTimeOver;
	public bool isLevelComplete;


	public GameObject PrefabClock;



	/// <summary>
	/// Spawns the clock icon slightly left of and below the counter.
	/// </summary>
	void Start(){
		Instantiate (PrefabClock, new Vector3(transform.position.x-0.7f,transform.position.y-0.5f,transform.position.z), Quaternion.identity);
	}

	/// <summary>
	/// Call once per level with the tile scale, the total seconds and the level number.
	/// </summary>
	public void StartTimeManager(float scaleRatio, int gameTimeTotal, int level){
		if(level>1){
			isLevelComplete = true;
			Invoke("SetLevelCompleteOver", 1f);
		}else{
			isLevelComplete = false;
		}

		renderer.enabled = true;

		lastTime = 0.0f;
		betweenTime = 0.5f;
		timeTmp = 0.0f;
		blink = false;

		time = gameTimeTotal;
		isTimeOver = false;

		// Multiplies the prefab's own scale, so the text grows with the tile size.
		originalScale = new Vector3 (this.transform.localScale.x * scaleRatio *0.5f,this.transform.localScale.y * scaleRatio * 0.5f,this.transform.localScale.z * scaleRatio * 0.5f);
		transform.localScale  = originalScale;
	}

	public bool IsTimeOver(){
		return isTimeOver;
	}

	public int getTime(){
		return time;
	}
	/// <summary>
	/// Resetting timeTmp makes the first counted second a full one.
	/// </summary>
	private void SetLevelCompleteOver(){
		isLevelComplete = false;
		timeTmp = 0.0f;
	}

	void Update () {

		// Each full second lowers time by one; any leftover fraction is dropped when timeTmp is
		// reset.
		timeTmp += Time.deltaTime;

		if (!isLevelComplete) {
			if (timeTmp >= 1.0f) {
				timeTmp = 0.0f;
				time--;
			}
		
			if (time > 0) {
				GetComponent<TextMesh> ().text = time.ToString ();
			}else{
				// From zero down, the text stops updating and isTimeOver stays true.
				isTimeOver = true;

			}

			// Below five seconds the renderer toggles every betweenTime, making the number blink.
			if (time < 5 && Time.time - lastTime > betweenTime) {

				lastTime = Time.time;
				if (blink == true) {
					renderer.enabled = true;
					blink = false;
				} else {
					renderer.enabled = false;
					blink = true;
				}

			}
		}else{
			GetComponent<TextMesh> ().text = time.ToString ();
		}

	}
}
