// The player: a short program that does the engine's part, which Unity would do. It registers the
// scenes, loads "Splash" and runs frames in real time at a fixed step, gives each command read from
// standard input to the next frame, and prints the screen as characters each time that it changes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program {

	const float Step = 1f / 30;
	const int Columns = 80, Rows = 24;

	static readonly Dictionary<string, char> marks = new Dictionary<string, char> {
		{ "path", '.' }, { "walked", ',' }, { "current", '+' }, { "start", 'S' }, { "goal", 'G' },
		{ "check", 'C' }, { "grave", 'X' }, { "zombie", 'Z' }, { "clock", '@' }
	};
	static string lastPicture;

	public static void Main(string[] args)
	{
		if (args.Length > 0)
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0], true);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => {
			string read;
			while ((read = Console.ReadLine()) != null)
				lines.Add(read);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Scenes.Register();
		Engine.LoadScene("Splash");
		Stopwatch clock = Stopwatch.StartNew();
		int waitFrames = 0;
		Vector2? swipeEnd = null;
		while (!Engine.QuitCalled)
		{
			string line;
			if (swipeEnd.HasValue)
			{
				Engine.Touch(swipeEnd.Value, TouchPhase.Ended);
				swipeEnd = null;
			}
			else if (waitFrames > 0)
				waitFrames--;
			else if (lines.TryTake(out line))
				waitFrames = Give(line, ref swipeEnd);
			else if (lines.IsCompleted)
				break;
			Engine.Frame(Step, Draw);
			// A slow frame is not caught up on, so game time stands still while a script works.
			int rest = (int)(Step * 1000 - clock.ElapsedMilliseconds);
			if (rest > 0)
				Thread.Sleep(rest);
			clock.Restart();
		}
	}

	// Hands one command to the next frame; returns how many frames to run before the next line is read.
	static int Give(string line, ref Vector2? swipeEnd)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.Length == 0 ? "" : words[0])
			{
				case "up": Engine.Press(KeyCode.UpArrow); return 0;
				case "down": Engine.Press(KeyCode.DownArrow); return 0;
				case "left": Engine.Press(KeyCode.LeftArrow); return 0;
				case "right": Engine.Press(KeyCode.RightArrow); return 0;
				case "space": Engine.Press(KeyCode.Space); return 0;
				case "click": Engine.Click(Cell(words[1], words[2])); return 0;
				case "swipe":
					Engine.Touch(Cell(words[1], words[2]), TouchPhase.Began);
					swipeEnd = Cell(words[3], words[4]);
					return 0;
				case "wait": return (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step);
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
		}
		Console.WriteLine("commands: up, down, left, right, space, click COL ROW, swipe COL ROW COL ROW, wait SECONDS");
		return 0;
	}

	// The centre of a cell of the picture, in screen coordinates (which start at the bottom).
	static Vector2 Cell(string column, string row)
	{
		return new Vector2((int.Parse(column) + 0.5f) * Screen.width / Columns,
			Screen.height - (int.Parse(row) + 0.5f) * Screen.height / Rows);
	}

	static void Draw()
	{
		char[][] picture = Enumerable.Range(0, Rows).Select(row => new string(' ', Columns).ToCharArray()).ToArray();
		Camera camera = Camera.main;
		if (camera != null)
		{
			// Farther objects first, so nearer ones are drawn over them.
			foreach (GameObject gameObject in Engine.Objects.Where(o => o.activeSelf).OrderByDescending(o => o.transform.position.z))
			{
				string mark = Mark(gameObject);
				Vector3 place = camera.WorldToScreenPoint(gameObject.transform.position);
				int row = (int)Math.Floor((Screen.height - place.y) / Screen.height * Rows);
				int column = (int)Math.Floor(place.x / Screen.width * Columns) - (mark ?? "").Length / 2;
				for (int i = 0; mark != null && row >= 0 && row < Rows && i < mark.Length; i++)
					if (column + i >= 0 && column + i < Columns)
						picture[row][column + i] = mark[i];
			}
		}
		string text = string.Join("\n", picture.Select(row => "|" + new string(row) + "|"));
		if (text != lastPicture)
		{
			string border = "+" + new string('-', Columns) + "+";
			Console.WriteLine(border + "\n" + text + "\n" + border);
			lastPicture = text;
		}
	}

	// What an object draws: a TextMesh its text, a button its texture's name or its own, and any other
	// renderer the character of its texture; nothing when its renderer is off or transparent.
	static string Mark(GameObject gameObject)
	{
		Renderer renderer = gameObject.renderer;
		TextMesh textMesh = gameObject.GetComponent<TextMesh>();
		if (renderer != null && (!renderer.enabled || renderer.material.color.a <= 0))
			return null;
		if (textMesh != null)
			return textMesh.color.a > 0 ? textMesh.text : null;
		Texture texture = renderer == null ? null : renderer.material.mainTexture;
		if (renderer != null && gameObject.GetComponent<Collider>() != null)
			return "[" + (texture != null ? texture.name : gameObject.name) + "]";
		char mark;
		return texture != null && marks.TryGetValue(texture.name, out mark) ? mark.ToString() : null;
	}
}
