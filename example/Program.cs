using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, starts the game server stand-in, boots the game and then runs
/// the typed commands from standard input, one per line (see shared/DESIGN.md, "The start").
/// </summary>
public static class Program
{
	static bool paused;
	static string shownLevel = "";
	static bool touching;
	static Vector2 lastTouch;

	public static void Main(string[] args)
	{
		Scenes.RegisterAll();
		StartServer();

		// The boot scene's GameState loads "LoadingScene", whose SwitchScreenScript loads "ServerLogin".
		Application.LoadLevel("Boot");
		Frame();
		for (int i = 0; i < 250 && Application.loadedLevelName != "ServerLogin"; i++)
			Frame();

		string line;
		bool quit = false;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			try
			{
				quit = Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
			}
		}
		Engine.Quit();
		GameServer.Stop();
	}

	static void StartServer()
	{
		ServerCallHandler.BaseURL = GameServer.Start(ServerConstants.GetDecryptedText, ServerConstants.GetEncryptedText);
		Console.WriteLine("Game server at " + ServerCallHandler.BaseURL);
	}

	// Runs one command; true when the run ends.
	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "load":
				if (w.Length < 2 || Array.IndexOf(Scenes.Names, w[1]) < 0)
				{
					Console.WriteLine("Unknown scene: " + (w.Length < 2 ? "" : w[1]));
					return false;
				}
				Application.LoadLevel(w[1]);
				shownLevel = "";    // announce the scene even when it is loaded again
				Frame();            // the load happens at the end of this frame: builder, Awake, OnEnable
				Frame();            // Start
				return false;
			case "tap":
			{
				GameObject go = Find(w, 1);
				if (go == null)
					return false;
				go.SendMessage(w.Length > 2 ? w[2] : "OnClick");
				Frame();
				return false;
			}
			case "key":
			{
				KeyCode key;
				if (w.Length < 3 || !Enum.TryParse(w[1], true, out key) || (w[2] != "down" && w[2] != "up"))
				{
					Console.WriteLine("Usage: key K down|up");
					return false;
				}
				Input.SetKey(key, w[2] == "down");
				Frame();
				return false;
			}
			case "touch":
				Touch(w);
				return false;
			case "joystick":
			{
				CNJoystick joystick = UnityEngine.Object.FindObjectOfType<CNJoystick>();
				if (joystick == null)
				{
					Console.WriteLine("No joystick in this scene");
					return false;
				}
				joystick.SetInput(Number(w, 1), Number(w, 2));
				Frame();
				return false;
			}
			case "wait":
			{
				float seconds = Number(w, 1);
				// A paused app is in the background: no frames run, only real time passes.
				if (paused)
					Thread.Sleep((int)(seconds * 1000));
				else
					for (double t = 0; t < seconds - 1e-4; t += Engine.FrameTime)
						Frame();
				return false;
			}
			case "show":
			{
				GameObject go = Find(w, 1);
				if (go != null)
					Show(go);
				return false;
			}
			case "pause":
			case "resume":
				paused = w[0] == "pause";
				Engine.Pause(paused);
				return false;
			case "server":
				if (w.Length > 1 && w[1] == "stop")
				{
					GameServer.Stop();
					Console.WriteLine("Game server stopped");
				}
				else if (w.Length > 1 && w[1] == "start")
					StartServer();
				else
					Console.WriteLine("Usage: server stop|start");
				return false;
			case "quit":
				return true;
			default:
				Console.WriteLine("Unknown command: " + w[0]);
				return false;
		}
	}

	// One frame (none while paused); a scene the frame loaded is announced.
	static void Frame()
	{
		if (paused)
			return;
		Engine.Step();
		if (Application.loadedLevelName != shownLevel)
		{
			shownLevel = Application.loadedLevelName;
			Console.WriteLine("[Scene] " + shownLevel);
		}
	}

	static float Number(string[] w, int i)
	{
		if (w.Length <= i)
			throw new ArgumentException("missing number");
		return float.Parse(w[i], CultureInfo.InvariantCulture);
	}

	static GameObject Find(string[] w, int i)
	{
		if (w.Length <= i)
		{
			Console.WriteLine("Missing object name");
			return null;
		}
		GameObject go = GameObject.Find(w[i]);
		if (go == null)
			go = Scenes.FindInactive(w[i]);
		if (go == null)
			Console.WriteLine("Unknown object: " + w[i]);
		return go;
	}

	// One finger at (x, y); deltaPosition is the move since the previous touch. A held finger is
	// stationary in the frames after; after "ended" the next frame has no touch.
	static void Touch(string[] w)
	{
		TouchPhase phase;
		if (w.Length < 4 || !Enum.TryParse(w[3], true, out phase)
			|| (phase != TouchPhase.Began && phase != TouchPhase.Moved && phase != TouchPhase.Ended))
		{
			Console.WriteLine("Usage: touch X Y began|moved|ended");
			return;
		}
		Vector2 position = new Vector2(Number(w, 1), Number(w, 2));
		Touch touch = new Touch();
		touch.fingerId = 0;
		touch.position = position;
		touch.deltaPosition = (touching && phase != TouchPhase.Began) ? position - lastTouch : Vector2.zero;
		touch.phase = phase;
		touch.tapCount = 1;
		Input.SetTouches(touch);
		Frame();

		lastTouch = position;
		touching = phase != TouchPhase.Ended;
		if (touching)
		{
			touch.deltaPosition = Vector2.zero;
			touch.phase = TouchPhase.Stationary;
			Input.SetTouches(touch);
		}
		else
			Input.SetTouches();
	}

	static void Show(GameObject go)
	{
		string text = "";
		TextMesh mesh = go.GetComponent<TextMesh>();
		UILabel label = go.GetComponent<UILabel>();
		if (mesh != null)
			text = " text=\"" + mesh.text + "\"";
		else if (label != null)
			text = " text=\"" + label.text + "\"";

		string value = "";
		FillerBar bar = go.GetComponent<FillerBar>();
		UISlider slider = go.GetComponent<UISlider>();
		UISprite sprite = go.GetComponent<UISprite>();
		if (bar != null)
			value = " value=" + bar.value.ToString(CultureInfo.InvariantCulture);
		else if (slider != null)
			value = " value=" + slider.value.ToString(CultureInfo.InvariantCulture);
		else if (sprite != null)
			value = " fill=" + sprite.fillAmount.ToString(CultureInfo.InvariantCulture);

		Console.WriteLine(go.name + ":" + text + value + " active=" + go.activeInHierarchy
			+ " position=" + go.transform.position + " scale=" + go.transform.localScale);
	}
}
