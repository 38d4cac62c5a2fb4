using System;
using System.IO;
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

	public static bool PanelOn (string name)
	{
		return GameObject.Find (name).GetComponent<UIDialogBase> ().Panel.activeSelf;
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
