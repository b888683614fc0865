/*
 * Runs one level of a grid maze game in Unity: a weighted random depth-first search carves a
 * one-cell-wide path from the left column to the right column, the resulting string grid becomes
 * Tile objects, and arrow keys or swipes move the character one tile at a time. Start must run its
 * steps in order, because the generator reads static difficulty values set by SetGame and tile
 * placement needs the screen edges and tile scale. A wrong move costs a life and sends the
 * character back to the start, or to the last checkpoint. Reaching the goal, running out of time
 * or running out of lives reloads the scene. Static fields such as levelsCompleted and the goal
 * row carry over into the next level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using UnityEngine;

public class Game : MonoBehaviour{
	


	/// <summary>
	/// firstPressPos and secondPressPos are where the first touch began and ended on screen;
	/// currentSwipe is their normalized difference, which TouchPhone uses to pick a direction.
	/// </summary>
	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;




	/// <summary>
	/// A generator cell; d is the unit step taken to reach it and must be one of the four static
	/// direction instances, because directions are compared and looked up by reference.
	/// </summary>
	private class Point{
		public int x;
		public int y;
		public Point d;
		public Point(int x_ = 0, int y_ = 0, Point d_ = null){
			x = x_;
			y = y_;
			d = d_;
		}
	}
	
	/// <summary>
	/// Holds the string written into the generator's map for each cell kind; BuildRandomMap fills
	/// in the codes that BuildLevel's switch reads.
	/// </summary>
	private class Theme{
		public string empty    ;
		public string path     ;
		public string checkpoint;
		public string start     ;
		public string finish    ;
	}
	
	/// <summary>
	/// Carves the path by randomized depth-first search with backtracking, writing theme strings
	/// into map, which is indexed [row, column].
	/// </summary>
	private class PathGenerator{
		/// <summary>
		/// Unit steps in map coordinates: y grows downward, so U lowers the row index.
		/// </summary>
		private static Point R = new Point(1, 0);
		private static Point L = new Point(-1, 0);
		private static Point U = new Point(0, -1) ;
		private static Point D = new Point(0, 1) ;
		
		private List<int> rs = new List<int>();
		public string[,] map;
		private int w, h, nSteps;
		public Game.Theme theme = new Game.Theme();
		private bool done = false;
		private double straightness = 1;
		private Point start;
		private int checkpointFreq;
		
		/// <summary>
		/// Base weights for the order in which directions are tried. Rightward is most likely,
		/// which pushes the search toward the finish column. Point does not override equality, so
		/// these keys match only the same static instances.
		/// </summary>
		private static Dictionary<Point, int> DIRECTION_WEIGHTS = new Dictionary<Point, int>(){
			{R,60},
			{L,20},
			{U,30},
			{D,30}
		};
		
		public PathGenerator(int width, int height){
			// The path starts in column 0, on the row where the previous level's goal was, heading
			// right.
			start = new Point(0, Game.goalLastLevelPositionY, R);
			w = width;
			h = height;
			// This is read here, so SetGame must update numberOfCheckPoints before the generator
			// is constructed.
			checkpointFreq = Game.numberOfCheckPoints;
			nSteps = 0;
			done = false;
		}
		
		/// <summary>
		/// Needs theme to be assigned already, because every cell is filled with theme.empty.
		/// </summary>
		private void Reset(){
			done = false;
			nSteps = 0;
			map = new string[h, w];
			for(int i = 0; i < h; i++)
				for(int j = 0; j < w;j++)
					map[i,j] = this.theme.empty;
		}
		
		/// <summary>
		/// If the search fails, every cell except the start has been unmarked again; the outcome is
		/// only logged.
		/// </summary>
		public void Generate(){
			Reset();
			MarkMap(start, 0);
			if(!GenerateStep(start, 0)){
				Debug.Log("Bad Map");
			}else{
				Debug.Log("Good Map");
			}
		}
		
		/// <summary>
		/// Picks the code for a cell: the start position first, then finish, then a checkpoint on
		/// every checkpointFreq-th step, otherwise plain path. c is the depth of the parent cell.
		/// With checkpointFreq 2, the first cell after the start (c 0) becomes path and the second
		/// (c 1) becomes a checkpoint, since (1+1)%2 is 0.
		/// </summary>
		private void MarkMap(Point p, int c = 0){
			string type = string.Empty;
			if(p.x == start.x && p.y == start.y ){
				type = theme.start;
			}else if(done){
				type = theme.finish;
			}else if( (c+1)%checkpointFreq == 0){
				type = theme.checkpoint;
			}else{
				type = theme.path;
			}
			map[p.y,p.x] = type;
		}
		
		private void UnmarkMap(Point p){
			map[p.y, p.x] = theme.empty;
		}
		
		/// <summary>
		/// Tries the directions in weighted random order. It marks each valid neighbour, stops at
		/// the finish column, and otherwise recurses; if the recursion fails, it clears the cell
		/// and tries the next direction. False means no direction from prev reaches the finish.
		/// </summary>
		private bool GenerateStep(Point prev, int c){
			nSteps++;
			List<Point> dirs = GetPossibleDirections(prev);
			foreach(Point d in dirs){
				Point next = new Point(prev.x + d.x, prev.y + d.y, d);
				if(IsValid(next)){
					MarkMap(next, c);
					if(Completed(next))
						return true;
					if(GenerateStep(next, c+1))
						return true;
					UnmarkMap(next);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Success is reaching the second-to-last column; the finish code goes into the last column
		/// of the same row, which IsValid always leaves empty.
		/// </summary>
		private bool Completed(Point p){
			done = (p.x == w-2);
			if(done){
				map[p.y, p.x+1] = theme.finish;
			}
			return done;
		}
		
		/// <summary>
		/// Keeps the path inside the border, so rows 0 and h-1 and the last column stay walls, and
		/// column 0 holds only the start; the first step is therefore always to the right. Any
		/// non-empty neighbour except the cell just left rejects the move, which keeps the path one
		/// cell wide and never touching itself.
		/// </summary>
		private bool IsValid(Point p){
			if(p.x < 1 || p.x >= w-1) return false;
			if(p.y < 1 || p.y >= h-1) return false;
			if(map[p.y,p.x] != theme.empty) return false;
			// For example, when stepping up (d is U), the cell below is the one just left, so only
			// that neighbour check is skipped.
			if(p.d != U && p.y < h-1 && map[p.y+1,p.x] != theme.empty) return false;
			if(p.d != D && p.y > 0   && map[p.y-1,p.x] != theme.empty) return false;
			if(p.d != L && p.x < w-1 && map[p.y,p.x+1] != theme.empty) return false;
			if(p.d != R && p.x > 0   && map[p.y,p.x-1] != theme.empty) return false;
			return true;
		}
		/// <summary>
		/// Orders all four directions by weighted sampling without replacement. Each round draws r
		/// below the total weight, takes the first entry whose running sum reaches r, and removes
		/// it. If entries are visited as R 60, L 20, U 30, D 30, an r of 70 passes 60 and stops at
		/// 80, so L comes first.
		/// </summary>
		private List<Point> GetPossibleDirections(Point prev) {
			Dictionary<Point, int> tempWeights = new Dictionary<Point, int>(DIRECTION_WEIGHTS);
			// Scales the weight of the current heading by straightness; at 1 the weights are
			// unchanged.
			tempWeights[prev.d] = (int) (tempWeights[prev.d] * straightness);
			List<Point> dirs = new List<Point>();
			while(tempWeights.Count > 0) {
				int weightsSum = 0;
				foreach (KeyValuePair<Point, int> dir in tempWeights)
				{
					weightsSum += dir.Value; 
				}
				int r = UnityEngine.Random.Range(0, weightsSum);
				
				rs.Add(r);
				Thread.Sleep(1);
				Point randDir = null;
				weightsSum = 0;
				foreach (KeyValuePair<Point, int> dir in tempWeights) {
					weightsSum += dir.Value;
					if(weightsSum >= r) {
						dirs.Add(dir.Key);
						randDir = dir.Key;
						break;
					}
				}
				tempWeights.Remove(randDir);
			}
			return dirs;
		}
	}



	/// <summary>
	/// World-space screen edges from GetScreenEdges; tile and character positions are offsets from
	/// minXPosition and maxYPosition.
	/// </summary>
	private float minXPosition;
	private float maxXPosition;
	private float minYPosition;
	private float maxYPosition;


	//Variables
	private float heigthOfScreen;
	private float widthOfScreen;
	/// <summary>
	/// Side length of a tile in world units: the usable screen width divided by the column count.
	/// </summary>
	private float scaleXSquares;
	private float scaleYSquares;

	private static Vector2 goalLevelPosition;

	public Tile PrefabTile;

	public Levels PrefabLevelTextManager;
	private Levels LevelTextManager;
	public GameTime PrefabGameTimeManager;
	private GameTime GameTimeManager;
	/// <summary>
	/// Seconds allowed for the level: one for each path, checkpoint and goal cell counted in
	/// BuildLevel, plus givenTimeMultiplier.
	/// </summary>
	private int givenTime;
	private int givenTimeMultiplier;
	
	public Character PrefabCharacter;
	private Character ZombieCharacter;
	public float guiSize;
	public LifeManager PrefabLife;
	private LifeManager Life;

	public GameObject PrefabPointLight;

	public bool isGoalFound = false;
	public bool isTimeOver = false;
	public  int lastPositionX;
	public  int lastPositionY;
	public  int goalPositionX;
	public  int goalPositionY;

	/// <summary>
	/// Static, so it survives the scene reload; Start overwrites it from PlayerPrefs.
	/// </summary>
	public static int levelsCompleted = 1;

	
	//Position des letzten Checkpoints!
	public int lastCheckPointX;
	public int lastCheckPointY;
	
	//Auswertung
	private string[] fileLines;
	private int[,] map;
	public string[,] mapRandom;
	private int parsed = 0;
	private string line;

	//Random
	private static int goalLastLevelPositionY = 2;
	/// <summary>
	/// The grid size in cells, shared by the generator, the tile array and every grid loop; the
	/// tile scale depends on the width.
	/// </summary>
	public int widthOfRandomMap = 10;

	public int heightOfRandomMap = 6;
	/// <summary>
	/// MarkMap uses this as the spacing between checkpoints along the path, so a larger value gives
	/// fewer checkpoints.
	/// </summary>
	private static int numberOfCheckPoints = 2;
	
	//Testzwecke

	private int attempts = 0;
	
	//Laufzeitvariablen
	private int currentX;
	private int currentY;
	/// <summary>
	/// Tiles are indexed [column, row], the transpose of the generator's map.
	/// </summary>
	public static Tile[,] level;
	private bool isCheckPointTouched = false;

	//Touch Phone
	private Rect topPart;

	/// <summary>
	/// PlayerPrefs key holding the level to resume at; Lose can lower the stored value.
	/// </summary>
	private string key = "highscore";

	private static float fadingTime = 4;

	//Achievements
	private static Dictionary<string,int> achievements;
	
	/// <summary>
	/// Chooses a difficulty tier from levelsCompleted in steps of three levels. The bonus seconds
	/// fall from 5 to -3, fadingTime shortens from 2.5 to 0.5, and checkpoint spacing grows from 2
	/// to 15. A value of 0 or less matches no tier and keeps the previous values.
	/// </summary>
	public void SetGame(){

		if (levelsCompleted > 0 && levelsCompleted <= 3) {
			givenTimeMultiplier = 5;
			fadingTime = 2.5f;
			numberOfCheckPoints = 2;
		} else if (levelsCompleted > 3 && levelsCompleted <= 6) {
			givenTimeMultiplier = 4;
			fadingTime = 2f;
			numberOfCheckPoints = 4;
		} else if (levelsCompleted > 6 && levelsCompleted <= 9) {
			givenTimeMultiplier = 3;
			fadingTime = 1.7f;
			numberOfCheckPoints = 5;
		} else if (levelsCompleted > 9 && levelsCompleted <= 12) {
			givenTimeMultiplier = 2;
			fadingTime = 1.5f;
			numberOfCheckPoints = 6;
		} else if (levelsCompleted > 12 && levelsCompleted <= 15) {
			givenTimeMultiplier = 1;
			fadingTime = 1.2f;
			numberOfCheckPoints = 7;
		} else if (levelsCompleted > 15 && levelsCompleted <= 18) {
			givenTimeMultiplier = 0;
			fadingTime = 1f;
			numberOfCheckPoints = 9;
		} else if (levelsCompleted > 18 && levelsCompleted <= 21) {
			givenTimeMultiplier = -1;
			fadingTime = 0.7f;
			numberOfCheckPoints = 12;
		} else if (levelsCompleted > 21 && levelsCompleted <= 24) {
			givenTimeMultiplier = -2;
			fadingTime = 0.5f;
			numberOfCheckPoints = 15;
		} else if (levelsCompleted > 24) {
			givenTimeMultiplier = -3;
			fadingTime = 0.5f;
			numberOfCheckPoints = 15;
		}
	}
	
	void Start(){

		// On a fresh launch the static level is 1, so a higher saved level is kept and read back.
		// After a reload, the in-memory level is stored first.
		SetHighscore ();

		levelsCompleted = PlayerPrefs.GetInt (key);

		topPart = new Rect (0, Screen.height - Screen.height / 8, Screen.width, Screen.height / 8);

		//Time
		givenTimeMultiplier = 5;

		isTimeOver = false;
		isGoalFound = false;
		isCheckPointTouched = false;

		// The character and HUD objects must exist before BuildLevel positions the character and
		// BuildHUD starts the managers.
		ZombieCharacter = Instantiate (PrefabCharacter) as Character; 
		isTimeOver = false;

		//Life
		Life = Instantiate (PrefabLife) as LifeManager;

		//Texte for levels
		LevelTextManager = Instantiate (PrefabLevelTextManager) as Levels;

		//GameTime
		GameTimeManager = Instantiate (PrefabGameTimeManager) as GameTime;
		

		// Must precede the generator's construction, because the constructor reads
		// numberOfCheckPoints.
		SetGame ();

		// The screen edges are needed for the tile scale and for BuildLevel's positions.
		GetScreenEdges ();


		t = new Theme ();
		// The map is as large as the drawn grid, so the goal lands in its last column.
		g = new PathGenerator (widthOfRandomMap, heightOfRandomMap);
		BuildRandomMap ();
		// For example, a usable width of 9 world units across 10 columns gives tiles 0.9 units
		// wide.
		scaleXSquares = widthOfScreen / widthOfRandomMap;
		BuildLevel();
		BuildHUD ();
	
		

	}

	private void DebugLogs(){

		Debug.Log ("widthOfScreen: " + widthOfScreen);
		Debug.Log ("heigthOfScreen: " + heigthOfScreen);
		Debug.Log ("widthOfRandomMap: " + widthOfRandomMap);
		Debug.Log ("widthOfRandomMap: " + heightOfRandomMap);
		Debug.Log ("levelCompleted: " + levelsCompleted);
	

	}
	/// <summary>
	/// Needs givenTime, so it must run after BuildLevel.
	/// </summary>
	private void BuildHUD(){

		GameTimeManager.StartTimeManager (scaleXSquares, givenTime,levelsCompleted);
		LevelTextManager.StartLevelTextManager (levelsCompleted, scaleXSquares);
	}

	/// <summary>
	/// Writes levelsCompleted when nothing is saved yet or the saved value is not larger; a smaller
	/// current value leaves the saved one as it is.
	/// </summary>
	private void SetHighscore(){
		if (PlayerPrefs.HasKey (key)) {
			if (PlayerPrefs.GetInt (key) <= levelsCompleted) {
				PlayerPrefs.SetInt (key, levelsCompleted);
			}
		} else {
			PlayerPrefs.SetInt (key, levelsCompleted);
		}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Input is ignored while the character animates; the goal, time and life checks also wait
	/// until the animation has finished.
	/// </summary>
	void Update(){
		//Wenn die animation vollzogen wird, darf nur dann eine Eingabe erfolgen.
		if (ZombieCharacter.IsAnimationFinished ()){

			if(isGoalFound){ 
				//Next Level
				levelsCompleted++;
				SetHighscore();
				LevelTextManager.isFailed(false);
				// Reloading the scene rebuilds everything through Start, which reads the saved
				// level back.
				Application.LoadLevel("Level");

			}else{

				if (Input.GetMouseButtonDown (0)) {
					Debug.Log ("MouseDown" + Camera.main.ScreenToWorldPoint (Input.mousePosition).x);
				}


				TouchPhone();
				Keyboard();
				// Running out of time or lives lowers the level through Lose, then reloads.
				if(GameTimeManager.IsTimeOver() || Life.GetLife() < 1){
					isTimeOver = true;
					Lose ();
					
					LevelTextManager.isFailed(true);
					Application.LoadLevel("Level");
				}
			}
		
		}
	}



	private void LoadNextLevel(){
	}
	

	
	/// <summary>
	/// Writes the lowered level directly, without SetHighscore's comparison, so the saved level can
	/// go down; it only decrements while above 1.
	/// </summary>
	private void Lose(){
		if (levelsCompleted > 1) {
			levelsCompleted--;
			PlayerPrefs.SetInt(key,levelsCompleted);
		}
	}

	/// <summary>
	/// Space marks the goal as found straight away. The arrow keys are chained with else-if, so at
	/// most one move happens per frame. A move into a wall or off the grid calls ResetLevel and
	/// costs a life.
	/// </summary>
	private void Keyboard(){
		if (Input.GetKeyDown("space")) {
			isGoalFound = true;
				}
		if (Input.GetKeyDown(KeyCode.DownArrow)) {
			Debug.Log ("DownArrow");
			if(isPossiblePosition(lastPositionX,lastPositionY+1)){
				// isPossiblePosition has already moved lastPosition, so SetOccupied applies to the
				// destination tile.
				level[lastPositionX,lastPositionY].SetOccupied();
				ZombieCharacter.MoveDown();
				
			}else{
				ResetLevel();
			}
		} else if (Input.GetKeyDown(KeyCode.UpArrow)) {
			Debug.Log ("UpArrow");
			
			if(isPossiblePosition(lastPositionX,lastPositionY-1)){
				level[lastPositionX,lastPositionY].SetOccupied();
				ZombieCharacter.MoveUp();
			}else{
				ResetLevel();
			}
		} else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			Debug.Log ("LeftArrow");
			
			if(isPossiblePosition(lastPositionX-1,lastPositionY)){
				level[lastPositionX,lastPositionY].SetOccupied();
				ZombieCharacter.MoveLeft();
			}else{
				ResetLevel();
			}
		} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
			Debug.Log ("RightArrow");
			if(isPossiblePosition(lastPositionX+1,lastPositionY)){
				level[lastPositionX,lastPositionY].SetOccupied();
				ZombieCharacter.MoveRight();
			}else{
				ResetLevel();
			}
		}
	}

	private bool checkTouch(Vector3 pos){
		    RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(pos);
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.collider.gameObject.tag == "InvisibleButton"){
					return false;
				}
				
			}
			return true;
		}

	/// <summary>
	/// Only the first touch is read; a swipe is the vector from where it began to where it ended.
	/// </summary>
	public void TouchPhone(){
		if (Input.touches.Length > 0) {
			Touch touch = Input.GetTouch (0);

			// Touches in the top eighth of the screen, where the HUD and pause button are, are
			// ignored; Unity screen coordinates start at the bottom, so topPart starts at 7/8.
			if(!topPart.Contains(touch.position)){
				if (touch.phase == TouchPhase.Began) {
					firstPressPos = new Vector2(touch.position.x,touch.position.y);
				}
				if (touch.phase == TouchPhase.Ended) {
					secondPressPos = new Vector2 (touch.position.x, touch.position.y);

					currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
				
					// After normalizing, a component under 0.5 in magnitude means the swipe lies
					// within 30 degrees of the other axis: a (30, 100) pixel swipe becomes about
					// (0.29, 0.96) and counts as up. Swipes near 45 degrees match no branch, and a
					// tap without movement normalizes to zero and is ignored.
					currentSwipe.Normalize();
				
					//swipe up
					if(currentSwipe.y > 0  && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f){
						if(isPossiblePosition(lastPositionX,lastPositionY-1)){
							level[lastPositionX,lastPositionY].SetOccupied();
							ZombieCharacter.MoveUp();

						}else{
							ResetLevel();
						}
					}
					//swipe down
					if(currentSwipe.y < 0  && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f){
						if(isPossiblePosition(lastPositionX,lastPositionY+1)){
							level[lastPositionX,lastPositionY].SetOccupied();
							ZombieCharacter.MoveDown();
						}else{
							ResetLevel();
						}
					}
					//swipe left
					if(currentSwipe.x < 0  && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
						if(isPossiblePosition(lastPositionX-1,lastPositionY)){
							level[lastPositionX,lastPositionY].SetOccupied();
							ZombieCharacter.MoveLeft();
						}else{
							ResetLevel();
						}
					}
					if(currentSwipe.x > 0  && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f){
						if(isPossiblePosition(lastPositionX+1,lastPositionY)){
							level[lastPositionX,lastPositionY].SetOccupied();
							ZombieCharacter.MoveRight();
						}else{
							ResetLevel();
						}
					}
				
				}
			}
		}
	}
	
	/// <summary>
	/// Costs one life, then visits every cell. Unchecked path tiles are reset with fadingTime. The
	/// character returns to the start, or to the last checkpoint once one has been touched. Path
	/// tiles already marked checked by InsertCheckTile keep their state.
	/// </summary>
	public void ResetLevel(){

		Life.DecreaseLife ();

		for (int i = 0; i < heightOfRandomMap; i++) {
			for(int j=0; j < widthOfRandomMap; j++){
				if(level[j,i].name == "path" && level[j,i].isChecked == false){

					level[j,i].Reset(fadingTime);
				}else if(level[j,i].name == "start" && isCheckPointTouched == false){
					
						lastPositionX = j;
						lastPositionY = i;
						// Uses the same placement as BuildLevel: column j sits at minXPosition + 1
						// + scale*j and row i at maxYPosition - guiSize - scale*i. A z of -5 keeps
						// the character in front of the tiles at z 0.
						ZombieCharacter.transform.position = new Vector3(minXPosition + 1+ scaleXSquares * lastPositionX, maxYPosition - guiSize - scaleXSquares *lastPositionY, -5.0f);
						ZombieCharacter.ResetPosition();

				}else if(isCheckPointTouched == true){
					Debug.Log("lastpostion" +lastPositionX + " ---  " + lastPositionY);

					lastPositionX = lastCheckPointX;
					lastPositionY = lastCheckPointY;
					ZombieCharacter.transform.position = new Vector3(minXPosition + 1+ scaleXSquares * lastCheckPointX, maxYPosition - guiSize - scaleXSquares *lastCheckPointY, -5.0f);
					ZombieCharacter.ResetPosition();
					level[lastCheckPointX,lastCheckPointY].SetMaterial("current");

				}

			}
		}

	}
	
	/// <summary>
	/// The move succeeds only if the target is orthogonally adjacent and walkable; on success it
	/// updates the position, checks for the goal and records a reached checkpoint, so callers must
	/// not move lastPosition themselves. A target off the grid, such as left of the start, fails.
	/// </summary>
	public bool isPossiblePosition(int x, int y){
		if(x < 0 || y < 0 || x >= widthOfRandomMap || y >= heightOfRandomMap){
			return false;
		}
		// The four branches cover a target one column left, one right, one row down and one row
		// up. Each marks the tile being left as walked before moving.
		if((x+1) == lastPositionX && y == lastPositionY && level[x,y].isWalkable == true){
			level[lastPositionX,lastPositionY].SetMaterial("walked");
			lastPositionX = x;
			lastPositionY = y;

			isGoalPosition();

			if(level[x,y].isCheckTile == true){
				isCheckPointTouched = true;
				InsertCheckTile();
			}


			return true;
				
		}else if((x-1) == lastPositionX && y == lastPositionY && level[x,y].isWalkable == true){
			level[lastPositionX,lastPositionY].SetMaterial("walked");
			lastPositionX = x;
			lastPositionY = y;
				
			isGoalPosition();
				
			if(level[x,y].isCheckTile == true){
				isCheckPointTouched = true;
				InsertCheckTile();
			}
			return true;
				
		}else if(x == lastPositionX && (y-1) == lastPositionY && level[x,y].isWalkable == true){
			level[lastPositionX,lastPositionY].SetMaterial("walked");
			lastPositionX = x;
			lastPositionY = y;
				
			isGoalPosition();
				
			if(level[x,y].isCheckTile == true){
				isCheckPointTouched = true;
				InsertCheckTile();
			}
			return true;
				
				
		}else if(x == lastPositionX && (y+1) == lastPositionY && level[x,y].isWalkable == true){
			level[lastPositionX,lastPositionY].SetMaterial("walked");
			lastPositionX = x;
			lastPositionY = y;
				
			isGoalPosition();
				
			if(level[x,y].isCheckTile == true){
				isCheckPointTouched = true;
				InsertCheckTile();
			}
			return true;
				 
		}
		return false;
	}
	
	/// <summary>
	/// Records the checkpoint just reached and marks every path tile whose isTouched is set as
	/// checked, so ResetLevel no longer resets those tiles.
	/// </summary>
	private void InsertCheckTile(){
			lastCheckPointX = lastPositionX;
			lastCheckPointY = lastPositionY;

		for (int i = 0; i < heightOfRandomMap; i++) {
			for (int j = 0; j < widthOfRandomMap; j++) {
				if (level [j, i].name == "path" && level [j, i].isTouched == true) {
					level [j, i].isChecked = true;
				}
			}
		}

	}
	
	/// <summary>
	/// Only sets the flag; Update starts the next level on the next frame after the animation
	/// finishes.
	/// </summary>
	private void isGoalPosition(){
		Debug.Log ("goal: " + goalPositionX + "--" + goalPositionY);

		if (goalPositionX == lastPositionX && goalPositionY == lastPositionY) {
			isGoalFound = true;
		}
	}


	/// <summary>
	/// Turns the generated code grid into tiles. The cases must match the codes set in
	/// BuildRandomMap: 0 wall, 1 path, 2 start, 3 goal, 4 checkpoint.
	/// </summary>
	public void BuildLevel(){

		// The start cell is not counted. For example, 12 counted cells at level 1, with a
		// multiplier of 5, give 17 seconds; from level 19 on, the multiplier subtracts time.
		givenTime = 0;
		int parsed = 0;
		
		// Indexed [column, row], while the generator's map is read as [row, column] below.
		level = new Tile[widthOfRandomMap,heightOfRandomMap];
		
		for (int i = 0; i < heightOfRandomMap; i++) {
			for(int j = 0; j < widthOfRandomMap;j++){
				parsed++;
				switch(g.map[i,j]){
				case "1":
						level[j,i] = Instantiate(PrefabTile, new Vector3(minXPosition + 1+ scaleXSquares * j, maxYPosition - guiSize - scaleXSquares *i, 0), Quaternion.identity) as Tile;
						level[j,i].StartObject("path",j,i,scaleXSquares,fadingTime); 
						givenTime++;
						break;
				case "0":
						level[j,i] = Instantiate(PrefabTile, new Vector3(minXPosition + 1+ scaleXSquares * j, maxYPosition - guiSize - scaleXSquares *i, 0), Quaternion.identity) as Tile;
						level[j,i].StartObject("wall",j,i,scaleXSquares,fadingTime);
						break;
				case "2":						
						level[j,i] = Instantiate(PrefabTile, new Vector3(minXPosition + 1+ scaleXSquares * j, maxYPosition - guiSize - scaleXSquares *i, 0), Quaternion.identity) as Tile;
						level[j,i].StartObject("start",j,i,scaleXSquares, fadingTime);
						// The start cell also sets the character's spawn cell, world position and
						// scale.
						lastPositionX = j;
						lastPositionY = i;
						ZombieCharacter.transform.position = new Vector3(minXPosition + 1+ scaleXSquares * j, maxYPosition - guiSize - scaleXSquares *i, -5.0f);
						ZombieCharacter.setScaleRatio (scaleXSquares);
						break;
				case "3":
						level[j,i] = Instantiate(PrefabTile, new Vector3(minXPosition + 1+ scaleXSquares * j, maxYPosition - guiSize - scaleXSquares *i, 0), Quaternion.identity) as Tile;
						level[j,i].StartObject("goal",j,i, scaleXSquares,fadingTime);
						goalPositionX = j;
						goalPositionY = i;
						givenTime++;
						// Kept static so that the next level's path starts on this row.
						goalLastLevelPositionY = goalPositionY;
						break;
				case "4":
						level[j,i] = Instantiate(PrefabTile, new Vector3(minXPosition + 1+ scaleXSquares * j, maxYPosition - guiSize - scaleXSquares *i, 0), Quaternion.identity) as Tile;
						// Checkpoints also get a point light at z -1.
						Instantiate(PrefabPointLight, new Vector3(minXPosition + 1+ scaleXSquares * j, maxYPosition - guiSize - scaleXSquares *i, -1), Quaternion.identity);
						level[j,i].StartObject("check",j,i,scaleXSquares, fadingTime);
						givenTime++;
						break;
				}
				
			}
		}


		//für Bonuszeit. Niemand weiss wie hoch ein level werden kann. zur Sicherheit setze ich die Bonuszeit einfach je nach Level bisschen höher
		givenTime = givenTime + givenTimeMultiplier;
	}
	



	private Theme t = new Theme();
	private PathGenerator g;


	

	/// <summary>
	/// The codes assigned here are the ones BuildLevel's switch expects; the theme must be set
	/// before Generate, because Reset fills the map with theme.empty.
	/// </summary>
	public void BuildRandomMap(){
		
		

		t.checkpoint = "4";
		t.empty = "0";
		t.finish = "3";
		t.start = "2";
		t.path = "1";

		string test = string.Empty;

		g.theme = t;
		g.Generate();

		// Logs the generated grid one row per line.
		for(int i = 0; i < heightOfRandomMap; i++){
			for(int j = 0; j < widthOfRandomMap;j++){
				test += g.map[i,j];
			}
			Debug.Log(test);
			test = string.Empty;
		}
		

		
	}

	/// <summary>
	/// Converts the screen's left, right and top edges to world coordinates. widthOfScreen is
	/// |minX| + |maxX| - 1, so edges at -5 and 5 give 9. guiSize is a tenth of |minX| + |maxX| and
	/// is the gap left above the first tile row.
	/// </summary>
	void GetScreenEdges(){

		minXPosition = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x;
		maxXPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x;

		widthOfScreen = Mathf.Abs(minXPosition) + Mathf.Abs(maxXPosition)-1;

		maxYPosition = Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0)).y;

		heigthOfScreen = Mathf.Abs(minXPosition) + Mathf.Abs(maxXPosition);

		guiSize = heigthOfScreen / 10;

 	}

}
