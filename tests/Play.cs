using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real scripts through the player's own scenes and the stand-in's frame driver, with a
/// fixed deltaTime.
/// </summary>
static class Play {

	public const float Step = 0.05f;

	static Play()
	{
		Scenes.Register();
	}

	// Resets what the game keeps between runs, then loads the scene.
	public static void Begin(string scene, int savedLevel = 0, RuntimePlatform platform = RuntimePlatform.WindowsEditor)
	{
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "memory-maze-tests", "playerprefs.txt");
		PlayerPrefs.DeleteAll();
		if (savedLevel > 0)
			PlayerPrefs.SetInt("highscore", savedLevel);
		Game.levelsCompleted = 1;
		GUIGame.isMute = false;
		Application.platform = platform;
		Engine.Reset();
		Engine.LoadScene(scene);
	}

	// Loads a level and runs its first frame, which builds it.
	public static Game Level(int savedLevel = 0, RuntimePlatform platform = RuntimePlatform.WindowsEditor)
	{
		Begin("Level", savedLevel, platform);
		Frame();
		return Find<Game>();
	}

	public static void Frame()
	{
		Engine.Frame(Step);
	}

	public static void Seconds(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Step); i++)
			Frame();
	}

	public static T Find<T>() where T : Component
	{
		return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static GameObject Named(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	public static string Text<T>() where T : Component
	{
		return Find<T>().GetComponent<TextMesh>().text;
	}

	// Which scene is loaded, told by what only that scene holds.
	public static string Scene()
	{
		return Find<Commands>() != null ? "Controls" : Find<Highscore>() != null ? "Menu" : Find<Splash>() != null ? "Splash"
			: Find<GUIGame>() != null ? "Level" : "Credits";
	}

	public static Vector2 OnScreen(GameObject gameObject)
	{
		return Camera.main.WorldToScreenPoint(gameObject.transform.position);
	}

	public static void Click(GameObject gameObject)
	{
		Engine.Click(OnScreen(gameObject));
		Frame();
	}

	// A touch that begins at one point and ends at the other on the next frame.
	public static void Swipe(Vector2 from, Vector2 to)
	{
		Engine.Touch(from, TouchPhase.Began);
		Frame();
		Engine.Touch(to, TouchPhase.Ended);
		Frame();
	}

	// Presses the key, then runs frames until the zombie stands still.
	public static void Walk(KeyCode key)
	{
		Engine.Press(key);
		Frame();
		while (!Find<Character>().IsAnimationFinished())
			Frame();
	}

	static readonly Dictionary<KeyCode, int[]> steps = new Dictionary<KeyCode, int[]> {
		{ KeyCode.UpArrow, new[] { 0, -1 } }, { KeyCode.DownArrow, new[] { 0, 1 } },
		{ KeyCode.LeftArrow, new[] { -1, 0 } }, { KeyCode.RightArrow, new[] { 1, 0 } }
	};

	public static readonly KeyCode[] ArrowKeys = steps.Keys.ToArray();

	public static Tile At(int x, int y)
	{
		Tile[,] level = Game.level;
		return x < 0 || y < 0 || x >= level.GetLength(0) || y >= level.GetLength(1) ? null : level[x, y];
	}

	public static Tile Next(Tile tile, KeyCode key)
	{
		return At(tile.posX + steps[key][0], tile.posY + steps[key][1]);
	}

	public static Tile[] Tiles(params string[] names)
	{
		return Game.level.Cast<Tile>().Where(t => names.Contains(t.name)).ToArray();
	}

	// The generated path from the start to the goal, as the tiles in order and the keys that walk it.
	public static List<Tile> Route(out List<KeyCode> keys)
	{
		List<Tile> route = new List<Tile> { Tiles("start").Single() };
		keys = new List<KeyCode>();
		while (route.Last().name != "goal")
		{
			Tile at = route.Last();
			KeyCode key = steps.Keys.First(k => Next(at, k) != null && Next(at, k).name != "wall" && !route.Contains(Next(at, k)));
			keys.Add(key);
			route.Add(Next(at, key));
		}
		return route;
	}

	// A key that steps from where the zombie stands onto a wall.
	public static KeyCode WrongKey(Game game)
	{
		Tile at = At(game.lastPositionX, game.lastPositionY);
		return steps.Keys.First(k => Next(at, k) != null && Next(at, k).name == "wall");
	}
}
