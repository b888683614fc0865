/*
 * Plays whole levels by key presses and checks the grid in Game.level, the countdown, lives and
 * level changes. Route follows the one-tile-wide path from the start tile on column 0 to the goal
 * in the last column. WrongKey picks a step onto a wall. Walk waits until the zombie stops before
 * returning. Level(n) saves n as the highscore before building, and the level played follows that
 * value, so the theory can reach each difficulty band.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests {

	[Fact]
	public void ALevelIsBuiltFromAGeneratedPath()
	{
		Level();
		List<KeyCode> keys;
		List<Tile> route = Route(out keys);
		Assert.Equal(0, route.First().posX);
		Assert.Equal(Game.level.GetLength(0) - 1, route.Last().posX);
		// One tile wide: every tile that is not a wall lies on the route, and no two touch but neighbours on it.
		Assert.Equal(route.Count, Tiles("start", "path", "check", "goal").Length);
		foreach (Tile tile in route)
			Assert.True(ArrowKeys.Count(k => Next(tile, k) != null && Next(tile, k).name != "wall") <= 2);
		// Every second step is a checkpoint at level 1.
		for (int i = 1; i < route.Count - 1; i++)
			Assert.Equal(i % 2 == 0 ? "check" : "path", route[i].name);
		Assert.All(route, t => Assert.Equal(t.name, t.renderer.material.mainTexture.name));
		// The clock starts at one second per step plus 5 at level 1: a 12-tile route gives 11 + 5
		// = 16.
		Assert.Equal(route.Count - 1 + 5, Find<GameTime>().getTime());

		// Path tiles stay visible for 2 s and are hidden by 2.7 s, while start, checkpoints and
		// goal stay visible.
		Seconds(2);
		Assert.All(Tiles("path"), t => Assert.True(t.renderer.enabled));
		Seconds(0.7f);
		Assert.All(Tiles("path"), t => Assert.False(t.renderer.enabled));
		Assert.All(Tiles("start", "check", "goal"), t => Assert.True(t.renderer.enabled));
	}

	[Fact]
	public void WalkingThePathReachesTheGoalAndTheNextLevelStartsOnItsRow()
	{
		Level();
		TextMesh levelText = Find<Levels>().GetComponent<TextMesh>();
		List<KeyCode> keys;
		// The next level's start tile must be on the row where this goal lay.
		int goalRow = Route(out keys).Last().posY;
		foreach (KeyCode key in keys)
			Walk(key);
		Frame();
		Assert.Equal("Level Up", levelText.text);
		// levelsCompleted starts at 1 in Begin, so reaching the goal makes it 2.
		Assert.Equal(2, Game.levelsCompleted);
		PlayerPrefs.Path = PlayerPrefs.Path;
		Assert.Equal(2, PlayerPrefs.GetInt("highscore"));

		// One more frame replaces "Level Up" with the new level's label and builds its grid.
		Frame();
		Assert.Equal("Level 2", Text<Levels>());
		Assert.Equal(goalRow, Tiles("start").Single().posY);
	}

	[Fact]
	public void AWrongStepCostsALifeRefadesThePathAndSendsTheZombieBack()
	{
		Game game = Level();
		List<KeyCode> keys;
		List<Tile> route = Route(out keys);
		// Waits until the path tiles have faded, which takes 2.7 s at level 1.
		Seconds(3);
		Walk(KeyCode.RightArrow);
		Walk(WrongKey(game));
		// One wrong step leaves 2 of the 3 lives and puts the zombie back on the start tile.
		Assert.Equal(2, Find<LifeManager>().GetLife());
		Assert.Equal(route[0].transform.position.x, Find<Character>().transform.position.x);
		Assert.Equal(route[0].transform.position.y, Find<Character>().transform.position.y);
		// The path tiles get their path texture back and fade in again, then hide by 5.5 s.
		Assert.All(Tiles("path"), t => Assert.Same(t.path, t.renderer.material.mainTexture));
		Seconds(1);
		Assert.All(Tiles("path"), t => Assert.True(t.renderer.enabled && t.renderer.material.color.a > 0));
		Seconds(4.5f);
		Assert.All(Tiles("path"), t => Assert.False(t.renderer.enabled));

		// Once a checkpoint is reached, the zombie goes back to it, and the path behind it stays walked.
		Walk(keys[0]);
		Walk(keys[1]);
		Walk(keys[2]);
		Walk(WrongKey(game));
		Assert.Equal(1, Find<LifeManager>().GetLife());
		Assert.Equal(route[2].transform.position.x, Find<Character>().transform.position.x);
		Assert.Equal(route[2].transform.position.y, Find<Character>().transform.position.y);
		// Route[1] keeps its walked texture, route[2] shows current, and route[3] is still plain
		// path.
		Assert.Same(route[1].walked, route[1].renderer.material.mainTexture);
		Assert.Same(route[2].current, route[2].renderer.material.mainTexture);
		Assert.Same(route[3].path, route[3].renderer.material.mainTexture);
		// From the checkpoint, keys[2] leads on to route[3], which becomes the recorded position.
		Walk(keys[2]);
		Assert.Equal(route[3].posX, game.lastPositionX);
	}

	[Fact]
	public void SteppingOffTheGridOrBackOntoAWalkedTileIsAWrongStep()
	{
		Game game = Level();
		List<KeyCode> keys;
		List<Tile> route = Route(out keys);
		// Left from column 0 leaves the grid: it costs a life and the position stays at x 0.
		Walk(KeyCode.LeftArrow);
		Assert.Equal(2, Find<LifeManager>().GetLife());
		Assert.Equal(0, game.lastPositionX);
		Walk(keys[0]);
		Walk(keys[1]);
		// Stepping from route[2] back onto the walked route[1] also costs a life.
		Walk(ArrowKeys.First(k => Next(route[2], k) == route[1]));
		Assert.Equal(1, Find<LifeManager>().GetLife());
	}

	[Fact]
	public void RunningOutOfTimeLowersTheLevelAndSavesIt()
	{
		Game game = Level(3);
		TextMesh levelText = Find<Levels>().GetComponent<TextMesh>();
		// Runs frames until isTimeOver is set, with no keys pressed.
		while (!game.isTimeOver)
			Frame();
		Assert.Equal("Level Down", levelText.text);
		// Level 3 drops to 2, and 2 is saved as the highscore in place of the 3.
		Assert.Equal(2, Game.levelsCompleted);
		Frame();
		PlayerPrefs.Path = PlayerPrefs.Path;
		Assert.Equal(2, PlayerPrefs.GetInt("highscore"));
		Assert.Equal("Level 2", Text<Levels>());
	}

	[Fact]
	public void RunningOutOfLivesLosesButNeverBelowLevelOne()
	{
		Game game = Level();
		TextMesh levelText = Find<Levels>().GetComponent<TextMesh>();
		Walk(WrongKey(game));
		Walk(WrongKey(game));
		// The third wrong key is pressed without waiting for the walk. One frame later the lives
		// are gone, and the level stays at 1 rather than dropping to 0.
		Engine.Press(WrongKey(game));
		Frame();
		Assert.Equal("Level Down", levelText.text);
		Assert.Equal(1, Game.levelsCompleted);
		Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void TheSpaceKeyFindsTheGoal()
	{
		Level();
		// Space followed by two frames completes the level without walking.
		Engine.Press(KeyCode.Space);
		Frame();
		Frame();
		Assert.Equal(2, Game.levelsCompleted);
	}

	[Fact]
	public void TheHudCountsDownBlinksUnderFiveAndShowsLivesAndLevel()
	{
		Game game = Level();
		GameTime time = Find<GameTime>();
		int start = time.getTime();
		Assert.False(time.isLevelComplete);
		Assert.Equal("Level 1", Text<Levels>());
		Assert.Equal("x 3", Text<LifeManager>());
		// 0.9 s (18 frames) leaves the count unchanged, and 1.1 s lowers it by one and shows it.
		Seconds(0.9f);
		Assert.Equal(start, time.getTime());
		Seconds(0.2f);
		Assert.Equal(start - 1, time.getTime());
		Assert.Equal((start - 1).ToString(), time.GetComponent<TextMesh>().text);
		Walk(WrongKey(game));
		Frame();
		Assert.Equal("x 2", Text<LifeManager>());

		// While 5 or more seconds remain, the timer's renderer is always on. In the next 30 frames
		// (1.5 s) it is seen both on and off.
		HashSet<bool> shown = new HashSet<bool>();
		while (time.getTime() >= 5)
		{
			shown.Add(time.renderer.enabled);
			Frame();
		}
		Assert.Equal(new[] { true }, shown);
		for (int i = 0; i < 30; i++)
		{
			Frame();
			shown.Add(time.renderer.enabled);
		}
		Assert.Equal(2, shown.Count);

		// At level 2 isLevelComplete is set for about the first second and then cleared, while
		// level 1 began with it false.
		Level(2);
		time = Find<GameTime>();
		Assert.Equal("Level 2", Text<Levels>());
		Seconds(0.9f);
		Assert.True(time.isLevelComplete);
		Seconds(0.2f);
		Assert.False(time.isLevelComplete);
	}

	[Fact]
	public void OnAndroidASwipeWalksTheZombieButNotInTheTopStrip()
	{
		Game game = Level(0, RuntimePlatform.Android);
		// A swipe along y 450 falls in the top strip and is ignored. The same swipe at y 200 moves
		// the zombie one column right.
		Swipe(new Vector2(300, 450), new Vector2(500, 450));
		Assert.Equal(0, game.lastPositionX);
		Swipe(new Vector2(300, 200), new Vector2(500, 200));
		Assert.Equal(1, game.lastPositionX);
	}

	/// <summary>
	/// Levels come in bands of three. From 22 on, the fade stays at 0.5 and the spacing at 15,
	/// while the bonus keeps falling, so level 25 gets -3.
	/// </summary>
	[Theory]
	[InlineData(1, 5, 2.5f, 2)]
	[InlineData(3, 5, 2.5f, 2)]
	[InlineData(4, 4, 2f, 4)]
	[InlineData(6, 4, 2f, 4)]
	[InlineData(7, 3, 1.7f, 5)]
	[InlineData(9, 3, 1.7f, 5)]
	[InlineData(10, 2, 1.5f, 6)]
	[InlineData(12, 2, 1.5f, 6)]
	[InlineData(13, 1, 1.2f, 7)]
	[InlineData(15, 1, 1.2f, 7)]
	[InlineData(16, 0, 1f, 9)]
	[InlineData(18, 0, 1f, 9)]
	[InlineData(19, -1, 0.7f, 12)]
	[InlineData(21, -1, 0.7f, 12)]
	[InlineData(22, -2, 0.5f, 15)]
	[InlineData(24, -2, 0.5f, 15)]
	[InlineData(25, -3, 0.5f, 15)]
	public void EachBandSetsTheBonusTimeTheFadeAndTheCheckpoints(int level, int bonus, float fade, int checkpointEvery)
	{
		Level(level);
		List<KeyCode> keys;
		List<Tile> route = Route(out keys);
		// Time equals steps plus bonus: for example, at level 19 the bonus of -1 gives one second
		// less than the steps.
		Assert.Equal(route.Count - 1 + bonus, Find<GameTime>().getTime());
		Assert.All(route, t => Assert.Equal(fade, t.fadeTime));
		for (int i = 1; i < route.Count - 1; i++)
			Assert.Equal(i % checkpointEvery == 0 ? "check" : "path", route[i].name);
	}

	[Fact]
	public void TheSavedLevelIsNeverLowered()
	{
		// A saved level of 5 is played as level 5 and stays saved as 5.
		Level(5);
		Assert.Equal("Level 5", Text<Levels>());
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
	}
}
