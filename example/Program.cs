/*
 * Builds the game scene, runs one frame so that every script's Start has run, and then carries out
 * text commands from standard input. Each command is parsed into words and dispatched by Run.
 * Commands change the stubbed Input state, run frames or send a message to one object. Show prints
 * a fixed report of the game's visible state. Input ends when it runs out or when Application.Quit
 * sets quitRequested, which is checked before each line is read.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Launches the game and reads one command a line from standard input until its end or
/// Application.Quit: frames N, press X Y, release, key NAME, click OBJECT HANDLER, show.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Scene.Build ();
		Engine.RunFrame ();
		string line;
		while (!Application.quitRequested && (line = Console.In.ReadLine ()) != null) {
			// Splitting with RemoveEmptyEntries skips blank lines and repeated spaces, so "frames
			// 3" gives two words.
			string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) {
				Run (words);
			}
		}
	}

	static void Run (string[] words)
	{
		switch (words [0]) {
		case "frames":
			// Runs no frame when N is 0 or less. The loop stops early as soon as a frame requests
			// quit.
			for (int i = int.Parse (words [1]); i > 0 && !Application.quitRequested; --i) {
				Engine.RunFrame ();
			}
			break;
		case "press":
			// The press stays held across frames until release. Number parses with the invariant
			// culture, so "1.5" reads the same in every locale.
			Input.SetMouse (true, new Vector3 (Number (words [1]), Number (words [2]), 0));
			break;
		case "release":
			// The release keeps the last pressed position.
			Input.SetMouse (false, Input.mousePosition);
			break;
		case "key":
			// The name must be a KeyCode member with exact case, for example "Escape". The key is
			// seen as down only during the next frame, because RunFrame clears it at its end.
			Input.PressKey ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]));
			break;
		case "click":
			// The handler runs at once, between frames.
			GameObject.Find (words [1]).SendMessage (words [2], SendMessageOptions.RequireReceiver);
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + words [0]);
			break;
		}
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// What the screen shows, a key: value line each.
	/// </summary>
	static void Show ()
	{
		Actor player = ActorManager.Instance.PlayerObject;
		Camera camera = Camera.main;
		int foods = 0;
		foreach (Actor actor in UnityEngine.Object.FindObjectsOfType<Actor> ()) {
			foods += actor.tag == "Food" ? 1 : 0;
		}
		Console.WriteLine ("state: " + GameRuntime.Instance.state);
		Console.WriteLine ("score: " + PlayerController.Instance.scoreLabel.text);
		Material look = player.GetComponent<MeshRenderer> ().material;
		// A textured player shows its texture's name; an untextured one shows its colour as three
		// numbers.
		string avatar = look.mainTexture != null ? look.mainTexture.name : Format (look.color.r, look.color.g, look.color.b);
		// Prints x, y and radius, or "hidden" while the player is inactive.
		Console.WriteLine ("player: " + (player.gameObject.activeInHierarchy ? Format (player.transform.position.x, player.transform.position.y, player.Radius) + " " + avatar : "hidden"));
		Console.WriteLine ("actors: " + ActorManager.Instance.GetActors ().Count);
		Console.WriteLine ("foods: " + foods);
		Console.WriteLine ("camera: " + Format (camera.transform.position.x, camera.transform.position.y, camera.orthographicSize));
		Console.WriteLine ("panels: start " + OnOff (Panel ("GameStartPanel")) + ", scene " + OnOff (Panel ("GameScenePanel")) + ", over " + OnOff (Panel ("GameOverPanel")));
		Console.WriteLine ("sound: " + OnOff (Setting.Instance.SoundEnabled) + ", mute mark " + OnOff (Active ("SoundDisableMark")) + ", random button " + OnOff (Active ("RandomButton")) + ", music " + OnOff (!camera.GetComponent<AudioSource> ().mute));
		Console.WriteLine ("joystick: " + OnOff (GameObject.Find ("Visual") != null));
	}

	public static bool Panel (string name)
	{
		return GameObject.Find (name).GetComponent<UIDialogBase> ().Panel.activeInHierarchy;
	}

	public static bool Active (string name)
	{
		// Searches the whole tree under GameStartPanel and reads activeSelf. A mark therefore
		// reads on even while its panel is hidden.
		return GameUtils.FindChildRecursive (GameObject.Find ("GameStartPanel").transform, name).gameObject.activeSelf;
	}

	static string OnOff (bool on)
	{
		return on ? "on" : "off";
	}

	static string Format (float x, float y, float size)
	{
		// Two decimals with a dot, so 3.14159, 0 and 7 give "3.14 0.00 7.00".
		return string.Format (CultureInfo.InvariantCulture, "{0:F2} {1:F2} {2:F2}", x, y, size);
	}
}
