/*
 * Walks the player through a fixed sequence of directions, one move at a time. Each frame, while
 * the character is idle, it shows the next direction on this object's TextMesh and reads keyboard
 * or swipe input. Only input that matches the current direction moves the character and advances
 * the step. After the last direction it shows a completion message and creates the play button
 * once.
 */
using UnityEngine;

public class Commands : MonoBehaviour {
	
	private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
	
	public Character PrefabCharacter;
	private Character ZombieCharacter;
	
	//Commands Fields
	private string command;
	private string[] directions;
	private int  step;
	
	//GUInterface
	public GameObject PrefabPlayButton;
	
	//Flags
	private bool isPhone;
	private bool isPlayButtonShown;
		
	void Start () 
	{
		// Platforms outside both lists keep isPhone at its default false and use keyboard input.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			isPhone = true;
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor  || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			isPhone = false;
		}
		
		//Tells the commands what to do.
		directions = new string[5] {"right", "down", "right", "right", "up"};
		
		//Setting first step in order to know what command to be done.
		step = 0;
		
		// With a ratio of 2 each Character move covers 2 units; the character's Start copies its
		// position as its first target.
		ZombieCharacter = Instantiate(PrefabCharacter) as Character;
		ZombieCharacter.setScaleRatio(2f);
		ZombieCharacter.transform.position = new Vector3(-4f, 0, 0);
		
	}
	
	void Update () 
	{
		// Input is ignored while a move is still underway, so moves cannot stack.
		if(ZombieCharacter.IsAnimationFinished() == true)
		{
			//Command arrangement
			if (this.directions.Length != this.step)
			{
				
				if(isPhone == true)
				{
					GetComponent<TextMesh>().text =  "swipe " + directions[step];
					TouchPhone();
				}
				else
				{
					GetComponent<TextMesh>().text =  "press " + directions[step];
					Keyboard();
				}
				
			}
			else //  no more commands
			{
				// The step equals the array length (5 after five correct moves) only when the
				// sequence is done.
				GetComponent<TextMesh>().text = "Well done";
				// This branch runs every frame from here on, so the flag limits it to one play
				// button.
				if(!isPlayButtonShown)
				{
					Instantiate(PrefabPlayButton);
					isPlayButtonShown = true;
				}
			}
		}
	}

	//Keyboard input
	void Keyboard()
	{
		// The else-if chain reads at most one arrow key per frame; a non-matching key leaves the
		// step unchanged.
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			if(this.directions[this.step] == "up")
			{
				ZombieCharacter.MoveUp();
				this.step++;
			}
		}
		else if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			if(this.directions[this.step] == "down")
			{
				ZombieCharacter.MoveDown();
				this.step++;
			}
		}
		else if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if(this.directions[this.step] == "left")
			{
				ZombieCharacter.MoveLeft();
				this.step++;
			}
		}
		
		else if(Input.GetKeyDown(KeyCode.RightArrow))
		
		{
			if(this.directions[this.step] == "right")
			{
				ZombieCharacter.MoveRight();
				this.step++;
			}
		}
	}
	
	//Input System
	public void TouchPhone () 
	{
		//iPhone Touch Managment
		if (Input.touches.Length > 0)
		{
				//Get the first touch
				Touch touch = Input.GetTouch(0);

				//Started Touch
	            if (touch.phase == TouchPhase.Began)
				{
	                // A swipe is measured from where the touch began to where it ended.
	                this.firstPressPos = new Vector2(touch.position.x, touch.position.y);
	            }
				
				//End of the Touch
				if (touch.phase == TouchPhase.Ended)
				{
	                // After normalizing, a swipe counts as up or down only if its x part lies
	                // within ±0.5 (within 30 degrees of vertical), and likewise for left and
	                // right. For example, (30, 100) becomes about (0.29, 0.96) and reads as up. A
	                // tap of zero length matches no direction.
	                this.secondPressPos = new Vector2(touch.position.x,touch.position.y);

					//Calculating Vector
					this.currentSwipe = new Vector3(this.secondPressPos.x - this.firstPressPos.x, this.secondPressPos.y - this.firstPressPos.y);
					
					//Normalizing Vector
					this.currentSwipe.Normalize();
					
					//Swipes
					if(currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && this.directions[this.step] == "up")
					{
						ZombieCharacter.MoveUp(); 
						this.step++;
					}
					if(currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && this.directions[this.step] == "down")
					{
						ZombieCharacter.MoveDown(); 
						this.step++;
					}
					if(currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && this.directions[this.step] == "left")
					{
						ZombieCharacter.MoveLeft();
						this.step++;
					}
					if(currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && this.directions[this.step] == "right")
					{
						ZombieCharacter.MoveRight();
						this.step++;
					}
			   }
		}

    }
}
