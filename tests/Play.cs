using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Launches the game as the example does, in a new scene with its own settings folder.
/// </summary>
static class Play
{
	public const string SoundOn = "{\"SoundEnabled\":true,\"MusicEnabled\":true}";

	public static string Launch (string dataPath = null, string settings = SoundOn)
	{
		UnityEngine.Random.InitState (15);
		// A new process has not loaded the avatars yet; a list shuffled by an earlier test would pick another.
		typeof(MaterialCache).GetField ("textures", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		if (dataPath == null) {
			dataPath = Path.Combine (Path.GetTempPath (), "game-tests-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (dataPath);
			File.WriteAllText (Path.Combine (dataPath, "settings.txt"), settings);
		}
		Application.persistentDataPath = dataPath;
		Scene.Build ();
		Engine.RunFrame ();
		return dataPath;
	}

	/// <summary>
	/// Plays, with no disc or pellet within 4 units of the player.
	/// </summary>
	public static void Playing ()
	{
		Launch ();
		Click ("GameStartPanel", "onPlay");
		Vector2 at = Player.transform.localPosition;
		foreach (Actor actor in UnityEngine.Object.FindObjectsOfType<Actor> ()) {
			while (actor != Player && Vector2.Distance (actor.transform.localPosition, at) < 4 + actor.Radius) {
				actor.transform.localPosition = new Vector3 (UnityEngine.Random.Range (-45, 45), UnityEngine.Random.Range (-25, 25), -1);
			}
		}
		Frames (1);
	}

	/// <summary>
	/// A disc of radius 3 over the player ends the game.
	/// </summary>
	public static void EatPlayer ()
	{
		Vector3 at = Player.transform.localPosition;
		ActorManager.Instance.AddNpc (at.x, at.y, 3);
		Frames (2);
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count; ++i) {
			Engine.RunFrame ();
		}
	}

	public static void Click (string name, string handler)
	{
		GameObject.Find (name).SendMessage (handler, SendMessageOptions.RequireReceiver);
	}

	public static Actor Player {
		get { return ActorManager.Instance.PlayerObject; }
	}

	/// <summary>
	/// Runs the action with the given standard input and gives what it wrote to standard output
	/// and standard error.
	/// </summary>
	public static string Output (Action action, string input = "")
	{
		TextReader oldIn = Console.In;
		TextWriter oldOut = Console.Out, oldError = Console.Error;
		StringWriter output = new StringWriter ();
		Console.SetIn (new StringReader (input));
		Console.SetOut (output);
		Console.SetError (output);
		try {
			action ();
		} finally {
			Console.SetIn (oldIn);
			Console.SetOut (oldOut);
			Console.SetError (oldError);
		}
		return output.ToString ();
	}
}
