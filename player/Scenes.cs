/*
 * Each scene is a builder that Engine.LoadScene runs after clearing the old objects. A script
 * added to an object made with new GameObject gets its Awake inside AddComponent, while objects
 * from Engine.Prefab stay out of the scene until a script instantiates them. An object's z sets
 * both its drawing order and which collider a click reaches.
 */
using UnityEngine;

/// <summary>
/// The scenes that the scripts load, built as the engine would build them from the scene files (which
/// are not written): each with a camera and the objects and prefabs that its scripts look up or are
/// handed. Textures are blank placeholders with names.
/// </summary>
public static class Scenes {

	public static void Register()
	{
		// A name must match what the scripts pass to LoadLevel; any other name prints an error and
		// leaves the scene empty.
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("Controls", Controls);
		Engine.RegisterScene("Credits", Credits);
		Engine.RegisterScene("Level", Level);
	}

	static void Splash()
	{
		Camera();
		Text(new GameObject("Splash"), "Memory maze", 0, 0).AddComponent<Splash>();
	}

	static void Menu()
	{
		Camera();
		MenuManager();
		Button(new GameObject("Play"), "PlayButton", 0, 3);
		Button(new GameObject("Controls"), "ControlButton", 0, 1.5f);
		Button(new GameObject("Credits"), "CreditsButton", 0, 0);
		Button(new GameObject("More games"), "MoreGamesButton", 0, -1.5f);
		Button(new GameObject("Quit"), "QuitButton", 0, -3);
		// At x 5.5, y 3 the camera maps this label to screen point (664, 384), so it lands on row
		// 4, starting at column 66 minus half of its nine letters, which is 62.
		Text(new GameObject("Highscore label"), "Highscore", 5.5f, 3);
		Text(new GameObject("Highscore"), "", 5.5f, 2).AddComponent<Highscore>();
		Text(new GameObject("Level label"), "Level", 5.5f, 0.5f);
		Text(new GameObject("EndScore"), "", 5.5f, -0.5f).AddComponent<EndScore>();
	}

	static void Controls()
	{
		Camera();
		MenuManager();
		Commands commands = Text(new GameObject("Commands"), "", 0, 4).AddComponent<Commands>();
		commands.PrefabCharacter = Zombie();
		// As a prefab this button is never in Engine.Objects, so it is neither drawn nor clicked
		// until Commands instantiates it.
		commands.PrefabPlayButton = Button(Engine.Prefab("Play"), "PlayButton", 0, -3);
		Button(new GameObject("Back"), "MenuButton", -6, -4);
	}

	static void Credits()
	{
		Camera();
		MenuManager();
		Text(new GameObject("Credits"), "Credits", 0, 2);
		Button(new GameObject("Back"), "MenuButton", 0, -3);
	}

	static void Level()
	{
		Camera();
		GameObject music = new GameObject("GUI");
		// The AudioSource comes first because GUIGame's Awake runs inside the AddComponent call
		// below.
		music.AddComponent<AudioSource>();
		GUIGame gui = music.AddComponent<GUIGame>();
		gui.soundTexture = new Texture("sound");
		gui.noSoundTexture = new Texture("mute");
		gui.PrefabMusic = Button(Engine.Prefab("Music"), "Untagged", -2.5f, 0);
		gui.PrefabQuit = Button(Engine.Prefab("Quit"), "Untagged", 2.5f, 0);
		Button(new GameObject("Pause"), "PauseButton", 7.3f, 4.4f);

		Game game = Engine.Prefab("Game").AddComponent<Game>();
		gui.PrefabGameManager = game;
		GameObject tile = Engine.Prefab("Tile");
		// The Renderer comes before Tile so that each instantiated tile gets its own material
		// copy; the player has no mark for the wall texture, so walls draw as blanks.
		tile.AddComponent<Renderer>();
		game.PrefabTile = tile.AddComponent<Tile>();
		game.PrefabTile.path = new Texture("path");
		game.PrefabTile.wall = new Texture("wall");
		game.PrefabTile.walked = new Texture("walked");
		game.PrefabTile.goal = new Texture("goal");
		game.PrefabTile.start = new Texture("start");
		game.PrefabTile.check = new Texture("check");
		game.PrefabTile.current = new Texture("current");
		game.PrefabTile.grave = new Texture("grave");
		// The HUD stands in the top strip, above the grid.
		game.PrefabLevelTextManager = Text(Engine.Prefab("Level"), "", -6.5f, 4.4f).AddComponent<Levels>();
		game.PrefabGameTimeManager = Text(Engine.Prefab("Time"), "", 0, 4.4f).AddComponent<GameTime>();
		game.PrefabGameTimeManager.PrefabClock = Engine.Prefab("Clock");
		game.PrefabGameTimeManager.PrefabClock.AddComponent<Renderer>().material.mainTexture = new Texture("clock");
		game.PrefabCharacter = Zombie();
		game.PrefabLife = Text(Engine.Prefab("Lives"), "", 4, 4.4f).AddComponent<LifeManager>();
		game.PrefabPointLight = Engine.Prefab("Point light");
	}

	static void Camera()
	{
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	static void MenuManager()
	{
		new GameObject("Menu").AddComponent<Menu>().buttonTexture = new Texture("pressed");
	}

	static Character Zombie()
	{
		GameObject zombie = Engine.Prefab("Zombie");
		// With no Collider, the zombie draws as its texture's single mark rather than as a
		// bracketed button.
		zombie.AddComponent<Renderer>().material.mainTexture = new Texture("zombie");
		zombie.AddComponent<Animator>();
		return zombie.AddComponent<Character>();
	}

	// Buttons stand nearest the camera, so a click finds them before anything else.
	static GameObject Button(GameObject button, string tag, float x, float y)
	{
		button.tag = tag;
		button.AddComponent<Renderer>();
		button.AddComponent<Collider>();
		button.transform.position = new Vector3(x, y, -8);
		// The hit box is 3.5 units wide and 1 high, so a click counts within 1.75 units across and
		// 0.5 up or down of the centre.
		button.transform.localScale = new Vector3(3.5f, 1, 1);
		return button;
	}

	static GameObject Text(GameObject text, string value, float x, float y)
	{
		text.AddComponent<TextMesh>().text = value;
		text.AddComponent<Renderer>();
		// Text stands at z 0, behind buttons at -8, so a button is drawn over it.
		text.transform.position = new Vector3(x, y, 0);
		return text;
	}
}
