using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from an empty engine and an empty store of preferences, with the
/// example's scene builders registered and the Android player, as the start has them.
/// </summary>
public abstract class GameTest : IDisposable
{
	static bool registered;
	static string serverURL;

	protected GameTest()
	{
		if (!registered)
		{
			Scenes.RegisterAll();
			registered = true;
		}
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Application.platform = RuntimePlatform.Android;
	}

	/// <summary>Starts the game server stand-in once and points the game at it.</summary>
	protected static void StartServer()
	{
		if (serverURL == null)
			serverURL = GameServer.Start(ServerConstants.GetDecryptedText, ServerConstants.GetEncryptedText);
		ServerCallHandler.BaseURL = serverURL;
	}

	/// <summary>Loads a scene as the game does and runs the frames of its Awake and Start.</summary>
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Step();
		Engine.Step();
	}

	/// <summary>
	/// Boots the game (GameState, the managers), runs its boot flow to "ServerLogin" as the start
	/// does (else GameState's timed load would replace the scene) and then loads the scene.
	/// </summary>
	protected static void Boot(string scene)
	{
		Load("Boot");
		for (int i = 0; i < 250 && Application.loadedLevelName != "ServerLogin"; i++)
			Engine.Step();
		Load(scene);
	}

	// What the game and the service stand-ins log while run runs.
	protected static string Logged(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	protected static int Count(string log, string call)
	{
		return log.Split(call).Length - 1;
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public void Dispose()
	{
		Engine.Reset();
	}
}
