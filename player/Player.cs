// The player: does Unity's part here. It loads a scene, runs the frames, and turns typed commands into
// touches and keys; `show` lists what the screen holds, front first.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		// Prefs live in PlayerPrefs.txt in the working directory and are loaded here before any
		// scene runs, so stored values carry over between runs.
		PlayerPrefs.Keep("PlayerPrefs.txt");
		// With no argument the player opens the Welcome scene, and commands come from standard
		// input, one per line.
		Run(args.Length > 0 ? args[0] : "Welcome", Console.In);
	}

	public static void Run(string scene, TextReader input)
	{
		if (!Start(scene))
			return;
		string line;
		// Reading stops when the game has asked to quit, when input ends, or when Do returns false
		// for quit; the loop body is empty because Do does the work.
		while (!Host.Quitting && (line = input.ReadLine()) != null && Do(line))
		{
		}
	}

	/// <summary>Loads the scene and runs one frame; false for an unknown scene.</summary>
	public static bool Start(string scene)
	{
		Scenes.Register();
		if (!Host.Load(scene))
			return false;
		// Load only builds the scene; this frame is the one where its behaviours get Start and
		// then their first Update.
		Host.Frame();
		return true;
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		string command = w.Length == 0 ? "" : w[0];
		// x and y are taken from the second and third words whenever they parse; wait reuses x for
		// its seconds.
		bool point = w.Length >= 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
		if (command == "quit" && w.Length == 1)
			return false;
		if (command == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && x >= 0)
		{
			// Seconds become whole frames of Host.Step: wait 0.1 gives 6 frames, wait 3.6 gives
			// 216, and a wait under half a frame runs none.
			for (int i = (int)Math.Round(x / Host.Step); i > 0 && !Host.Quitting; i--)
				Host.Frame();
		}
		else if (command == "tap" && w.Length == 2)
		{
			// Takes the first object in scene order with this name that is active and has a
			// tk2dButton, so an inactive namesake is skipped.
			tk2dButton button = Host.Objects.Where(o => o.name == w[1] && o.activeInHierarchy)
				.Select(o => o.GetComponent<tk2dButton>()).FirstOrDefault(b => b != null);
			if (button == null)
			{
				Host.Out.WriteLine("error: no active button " + w[1]);
				return true;
			}
			Frame(button.Tap);
		}
		else if (command == "drag" && w.Length == 3 && point)
		{
			Frame(() => FingerGestures.Drag(new Vector2(x, y)));
		}
		else if (command == "swipe" && w.Length == 4 && point && Enum.GetNames(typeof(FingerGestures.SwipeDirection)).Contains(w[3]))
		{
			Frame(() => FingerGestures.Swipe(new Vector2(x, y), Enum.Parse<FingerGestures.SwipeDirection>(w[3])));
		}
		else if (command == "key" && w.Length == 2 && Enum.GetNames(typeof(KeyCode)).Contains(w[1]))
		{
			// A pressed key reaches Input.GetKeyDown only in the next frame, which Frame runs at
			// once.
			Host.Press(Enum.Parse<KeyCode>(w[1]));
			Frame(null);
		}
		else if (command == "show" && w.Length == 1)
			Show();
		else if (command != "")
			Host.Out.WriteLine("error: unknown command: " + line.Trim());
		// Errors and unknown commands still return true, so Run keeps reading.
		return true;
	}

	/// <summary>One frame; when it opens a scene, that scene's first frame too, as on a start.</summary>
	static void Frame(Action input)
	{
		if (Host.Frame(input) && !Host.Quitting)
			Host.Frame();
	}

	static void Show()
	{
		Host.Out.WriteLine("scene " + Host.Scene);
		Vector3 cam = Camera.main.transform.position;
		var shown = Host.Objects.Where(o => o.activeInHierarchy && (o.GetComponent<tk2dSprite>() != null || o.GetComponent<tk2dTextMesh>() != null));
		foreach (GameObject o in shown.OrderBy(o => o.transform.position.z))
		{
			Vector3 p = o.transform.position;
			// Converts world position to screen pixels with the camera at the screen's centre, so
			// an object at the camera's x and y prints as 360 640.
			string line = Path(o) + " " + Number(p.x - cam.x + Screen.width / 2) + " " + Number(p.y - cam.y + Screen.height / 2) + " " + Number(p.z);
			tk2dSprite sprite = o.GetComponent<tk2dSprite>();
			tk2dTextMesh text = o.GetComponent<tk2dTextMesh>();
			if (sprite != null)
				line += " sprite " + sprite.spriteName + " " + Number(sprite.color.a);
			if (text != null)
				line += " text " + text.text;
			Host.Out.WriteLine(line);
		}
	}

	static string Path(GameObject o)
	{
		return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
	}

	static string Number(float f)
	{
		return f.ToString("0.###", CultureInfo.InvariantCulture);
	}
}
