using UnityEngine;

/// <summary>
/// Walks one tile per command toward a target. IsAnimationFinished reports arrival, and Commands
/// waits for it before reading more input.
/// </summary>
public class Character : MonoBehaviour {
	
	//Character Animation Fields
	public Animator anim;
	/// <summary>
	/// Animator values: 0 idle facing down, 1 up, 2 right, 3 down, 4 left.
	/// </summary>
	private int isDirection;
	
	//Character Movement Fields
	private Vector3 targetPosition;
	public float speed;
	
	//Character Scale Field
	private float scaleRatio;
	
	//Character Reset Field
	private bool isReset;
	
	//Character Commands Fields
	private bool isAnimationFinished;
	
	void Start () 
	{
		//Get the animator
		anim = GetComponent<Animator>();
		// This overrides any inspector value: 4 units per second, so a 2-unit tile takes half a
		// second.
		this.speed = 4;
		
		this.isDirection = 0;
		this.targetPosition = transform.position;
		
		this.isReset = false;
		this.isAnimationFinished = true;
	}
	
	public bool IsAnimationFinished()
	{
		return this.isAnimationFinished;
	}
	
	public void setScaleRatio(float _scaleRatio)
	{
		//Setting the ratio
		this.scaleRatio = _scaleRatio;
		
		//Character
		this.transform.localScale = new Vector3(this.scaleRatio,this.scaleRatio,this.scaleRatio);
	}
	
	/// <summary>
	/// Stops the walk where the character stands, and the next arrival frame faces right instead of
	/// idling.
	/// </summary>
	public void ResetPosition()
	{
		//Setting the old position
		this.targetPosition = transform.position;
		
		this.isReset = true;
	}
	
	/// <summary>
	/// The target is measured from the current position, not the previous target, and one tile is
	/// scaleRatio units.
	/// </summary>
	public void MoveLeft()
	{
		//Setting new position
		this.targetPosition = new Vector3(transform.position.x - this.scaleRatio*1, transform.position.y, transform.position.z);
		
		//Setting left direction
		this.isDirection = 4;
	}
	
	public void MoveRight()
	{
		//Setting new position
		this.targetPosition = new Vector3(transform.position.x + this.scaleRatio*1, transform.position.y, transform.position.z);
		
		//Setting right direction
		this.isDirection = 2;
		
	}
	
	public void MoveUp()
	{
		//Setting new position
		this.targetPosition = new Vector3(transform.position.x, transform.position.y + this.scaleRatio*1 , transform.position.z);
		
		//Setting up direction
		this.isDirection = 1;
	}
	
	public void MoveDown()
	{
		//Setting new position
		this.targetPosition = new Vector3(transform.position.x, transform.position.y - this.scaleRatio*1, transform.position.z);
		
		//Setting down direction
		this.isDirection = 3;
		
	}
	
	void Update () 
	{
		//Speeding One Tile
		float step = this.speed*Time.deltaTime;
		
		//Moving the Character to targetted position
		if( transform.position.x == this.targetPosition.x  )
		{
			if(transform.position.y == this.targetPosition.y)
			{
				if(this.isReset == true)
				{
					//Setting right direction
					this.isDirection = 2;

					//Default Animation
					anim.SetInteger("isDirection", this.isDirection);
					
					// On this frame isAnimationFinished keeps its old value; it becomes true on
					// the next frame.
					this.isReset  = false;
				}
				else
				{
					//Setting down default direction
					this.isDirection = 0;
					
					//Default Animation
					anim.SetInteger("isDirection", this.isDirection);
					
					//To avoid loops in maze
					this.isAnimationFinished = true;
				}
			}
			else
			{
				//Mark the move as unfinished
				this.isAnimationFinished = false;
				
				//Moving the position
				transform.position = Vector3.MoveTowards(transform.position, targetPosition, step);

				//Walking Animation
				anim.SetInteger("isDirection", this.isDirection);
			}
			
		}
		else
		{
			//Mark the move as unfinished
			this.isAnimationFinished = false;
			
			//Moving the position
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, step);

			//Walking Animation
			anim.SetInteger("isDirection", this.isDirection);
			
		}
		
	}
}
