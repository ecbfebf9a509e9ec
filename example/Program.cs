using System;
using System.Globalization;
using System.Reflection;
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
		// The game runs as its Android build.
		Application.platform = RuntimePlatform.Android;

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
				// As on the device, a click on a button whose collider is off does nothing.
				Collider collider = go.GetComponent<Collider>();
				if (w.Length <= 3 && collider != null && !collider.enabled)
				{
					Console.WriteLine(go.name + ": its collider is off, the tap does nothing");
					return false;
				}
				if (w.Length > 3)
					Call(go, w[2], w);
				else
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
				// With a name, that stick of the two-joystick scheme: direction and force -100..100, held.
				if (w.Length > 3)
				{
					GameObject go = Find(w, 3);
					UMJDemo_Joystick stick = go == null ? null : go.GetComponent<UMJDemo_Joystick>();
					if (stick == null)
					{
						if (go != null)
							Console.WriteLine("Not a two-joystick stick: " + w[3]);
						return false;
					}
					stick.JSK_Direction = new Vector2(Number(w, 1), Number(w, 2)) * 100f;
					stick.JSK_TouchForce = stick.JSK_Direction.magnitude;
					Frame();
					return false;
				}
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

	// tap OBJECT METHOD ARG...: the call another script would make, with numbers, "x,y,z" points or
	// object names (for GameObject or Transform parameters); a returned value is printed.
	static void Call(GameObject go, string method, string[] w)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ParameterInfo[] p = m.GetParameters();
				if (m.Name != method || p.Length != w.Length - 3)
					continue;
				object[] values = new object[p.Length];
				for (int i = 0; i < p.Length; i++)
					values[i] = Argument(w[i + 3], p[i].ParameterType);
				object result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, values, null);
				if (result != null)
					Console.WriteLine(method + " -> " + result);
				return;
			}
		Console.WriteLine("No " + method + " with " + (w.Length - 3) + " arguments on " + go.name);
	}

	static object Argument(string text, Type type)
	{
		if (type == typeof(GameObject) || type == typeof(Transform))
		{
			GameObject go = GameObject.Find(text) ?? Scenes.FindInactive(text);
			if (go == null)
				throw new ArgumentException("unknown object " + text);
			return type == typeof(GameObject) ? (object)go : go.transform;
		}
		if (type == typeof(Vector3))
		{
			string[] v = text.Split(',');
			return new Vector3(Number(v, 0), Number(v, 1), Number(v, 2));
		}
		return Convert.ChangeType(float.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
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
	// stationary in the frames after; after "ended" or "canceled" the next frame has no touch.
	static void Touch(string[] w)
	{
		TouchPhase phase;
		if (w.Length < 4 || !Enum.TryParse(w[3], true, out phase)
			|| (phase != TouchPhase.Began && phase != TouchPhase.Moved && phase != TouchPhase.Ended && phase != TouchPhase.Canceled))
		{
			Console.WriteLine("Usage: touch X Y began|moved|ended|canceled");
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
		// As on the device, the first touch is also the mouse.
		Input.mousePosition = position;
		Input.SetMouseButton(0, phase < TouchPhase.Ended);
		Frame();

		lastTouch = position;
		touching = phase < TouchPhase.Ended;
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
			+ " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles + " scale=" + go.transform.localScale);
		// What it drew with GUI in the last frame.
		foreach (GUI.Call call in GUI.Calls)
			if (call.gameObject == go)
				Console.WriteLine("  GUI." + call.control + (call.text != null ? ": " + call.text : ""));
	}
}
