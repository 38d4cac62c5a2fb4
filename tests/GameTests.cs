/*
 * Drives the game end to end through its singletons and a few helpers. Each test starts from
 * Play.Launch or Play.Playing, steps frames with Play.Frames, and feeds it mouse presses, panel
 * clicks or a typed command script. It then checks the game state, actors, camera, panels and the
 * output gathered by Play.Output. Distances and radii are chosen so that the eating threshold, the
 * AI state choices and the edge rules are each pinned to a worked number.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
	static int Foods ()
	{
		// FindObjectsOfType returns only actors on active objects, so a pellet whose object is
		// inactive is not counted.
		return Object.FindObjectsOfType<Actor> ().Count (a => a.tag == "Food");
	}

	/// <summary>
	/// The last NPC added, with the given strategy, in the prepare state where nothing else runs.
	/// </summary>
	static NpcActorController Npc (float x, float y, float radius)
	{
		ActorManager.Instance.AddNpc (x, y, radius);
		// Assumes AddNpc appends to the end of the linked list that GetActors returns, so Last is
		// the new one.
		return ActorManager.Instance.GetActors ().Last.Value.GetComponent<NpcActorController> ();
	}

	static string StateOf (NpcActorController npc)
	{
		// Reads the private field curAIState by name, so renaming that field breaks every AI test.
		// Null means no state has been picked yet.
		object state = typeof(NpcActorController).GetField ("curAIState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (npc);
		return state == null ? null : state.GetType ().Name;
	}

	[Fact]
	public void Launch_ShowsThePrepareScreen ()
	{
		string output = Play.Output (() => Play.Launch ());
		Assert.Equal (GameRuntime.State.PREPARE, GameRuntime.Instance.state);
		Assert.Contains ("Request AD", output);
		Assert.False (Camera.main.GetComponent<AudioSource> ().mute);
		Assert.True (Program.Panel ("GameStartPanel"));
		Assert.False (Program.Panel ("GameScenePanel"));
		Assert.False (Program.Panel ("GameOverPanel"));
		// The prepare screen uses size 3; Play_FillsTheMapAndFollowsThePlayer expects 7 once
		// playing starts.
		Assert.Equal (3, Camera.main.orthographicSize);
		Assert.Equal (new Vector3 (0, 0, -10), Camera.main.transform.position);
		Assert.Equal (0.5f, Play.Player.Radius);
		// The score tracks the squared radius: 0.5² = 0.25 shows as 25, and 0.26 after a pellet
		// shows as 26.
		Assert.Equal ("Score: 25", PlayerController.Instance.scoreLabel.text);
	}

	[Fact]
	public void Example_RunsThePlayersCommands ()
	{
		Play.Launch ();
		// A fixed seed makes the spawned map, and so the printed report, the same on every run.
		UnityEngine.Random.InitState (15);
		// Press at (400, 300) sets the joystick origin; the later press at (450, 300) points
		// right, so 50 frames move the player to x > 5.
		string output = Play.Output (Program.Main, "show\nclick GameStartPanel onPlay\nframes 100\npress 400 300\nframes 1\npress 450 300\nframes 50\nshow\n");
		Assert.Contains ("state: PREPARE\nscore: Score: 25\nplayer: 0.00 0.00 0.50 avatar1\nactors: 0\nfoods: 0\ncamera: 0.00 0.00 3.00\npanels: start on, scene off, over off\nsound: on, mute mark off, random button on, music on\n", output.Replace ("\r", ""));
		Assert.Contains ("state: PLAYING\n", output);
		// 51 actors are the player plus 50 others (Play_FillsTheMapAndFollowsThePlayer finds the
		// player among them); pellets are counted apart.
		Assert.Contains ("actors: 51\nfoods: 500\n", output);
		Assert.Contains ("joystick: on", output);
		float[] position = output.Split ('\n').Last (l => l.StartsWith ("player: ")).Substring (8).Split (' ').Take (3).Select (float.Parse).ToArray ();
		Assert.True (position [0] > 5);
	}

	[Fact]
	public void Play_FillsTheMapAndFollowsThePlayer ()
	{
		Play.Playing ();
		Assert.Equal (GameRuntime.State.PLAYING, GameRuntime.Instance.state);
		Assert.Equal (51, ActorManager.Instance.GetActors ().Count);
		Assert.Contains (Play.Player, ActorManager.Instance.GetActors ());
		Assert.Equal (500, Foods ());
		Assert.Equal (7, Camera.main.orthographicSize);
		Play.Player.transform.localPosition = new Vector3 (5, 3, -1);
		Play.Frames (1);
		// The camera copies the player's x and y but keeps its own z of -10.
		Assert.Equal (new Vector3 (5, 3, -10), Camera.main.transform.position);
		Assert.True (Program.Panel ("GameScenePanel"));
		Assert.False (Program.Panel ("GameStartPanel"));
	}

	[Fact]
	public void Steer_JoystickTurnsAndMovesThePlayer ()
	{
		Play.Playing ();
		Input.SetMouse (true, new Vector3 (400, 300, 0));
		Play.Frames (1);
		Assert.NotNull (GameObject.Find ("Visual"));
		Input.SetMouse (true, new Vector3 (400, 400, 0));
		Play.Frames (1);
		// A drag of 100 pixels up leaves the pointer 20 units up.
		Assert.Equal (new Vector3 (0, 20, 0), GameObject.Find ("Pointer").transform.localPosition);
		Play.Frames (1);
		// The first turn from standing still is whole; the heading is 90 degrees.
		Transform player = Play.Player.transform;
		Vector3 before = player.localPosition;
		Play.Frames (1);
		// With radius 0.5 the step is 0.02 * 4 / 0.5 = 0.16, so larger discs move more slowly.
		Assert.Equal (0.02f * 4 / Play.Player.Radius, player.localPosition.y - before.y, 3);
		Quaternion arrow = PlayerController.Instance.Arrow.rotation;
		// A 90 degree turn about z has quaternion z = sin(45°) ≈ 0.7071.
		Assert.Equal (Mathf.Sin (Mathf.PI / 4), arrow.z, 3);

		// A later turn is smooth: a right angle is not made in one step.
		Input.SetMouse (true, new Vector3 (500, 300, 0));
		Play.Frames (2);
		Vector2 dir = Play.Player.MoveDir;
		// The mouse now points right of the origin, yet after two frames the heading is still
		// mostly up (y > 0.9).
		Assert.True (dir.y > 0.9f && dir.x > 0);

		// At the edge the whole disc stays inside the map.
		player.localPosition = new Vector3 (49.9f, 0, -1);
		Input.SetMouse (true, new Vector3 (600, 300, 0));
		float radius = Play.Player.Radius;
		Play.Frames (1);
		// From x 49.9 moving right, the player is held at 50 - 0.5 = 49.5, so its edge touches the
		// border at x = 50.
		Assert.Equal (50 - radius, player.localPosition.x, 4);

		Input.SetMouse (false, Vector3.zero);
		Play.Frames (1);
		Assert.Null (GameObject.Find ("Visual"));
	}

	[Fact]
	public void EatFood_GrowsByAreaAndMovesThePellet ()
	{
		Play.Playing ();
		Actor food = Object.FindObjectsOfType<Actor> ().First (a => a.tag == "Food");
		food.transform.localPosition = Play.Player.transform.localPosition;
		string output = Play.Output (() => Play.Frames (1));
		// Area adds up: the radius squared goes from 0.25 to 0.26, so the radius is sqrt(0.26) ≈
		// 0.5099.
		Assert.Equal (Mathf.Sqrt (0.26f), Play.Player.Radius, 5);
		Assert.Equal ("Score: 26", PlayerController.Instance.scoreLabel.text);
		Assert.Contains ("AudioSource.Play: small", output);
		// An eaten pellet is moved, not removed, so the count stays at 500.
		Assert.True (food.gameObject.activeSelf);
		Assert.True (Vector2.Distance (food.transform.localPosition, Play.Player.transform.localPosition) > 0.1f);
		Assert.Equal (500, Foods ());
		// The scale catches up over 0.1 s.
		Assert.True (Play.Player.transform.localScale.x < 2 * Play.Player.Radius);
		Play.Frames (6);
		Assert.Equal (2 * Play.Player.Radius, Play.Player.transform.localScale.x, 5);
	}

	[Fact]
	public void EatAndBeEaten_LargerEatsSmallerAndPlayerEatenEndsTheGame ()
	{
		Play.Playing ();
		Vector3 at = Play.Player.transform.localPosition;
		// An NPC of radius 0.3 placed 0.2 away is inside the 0.5 - 0.2 * 0.3 = 0.44 threshold, so
		// within two frames it is eaten and the radius becomes sqrt(0.25 + 0.09) ≈ 0.583.
		ActorManager.Instance.AddNpc (at.x + 0.2f, at.y, 0.3f);
		Actor small = ActorManager.Instance.GetActors ().Last.Value;
		int count = ActorManager.Instance.GetActors ().Count;
		string output = Play.Output (() => Play.Frames (2));
		// The engine's overloaded == makes a destroyed actor equal null.
		Assert.True (small == null);
		Assert.Equal (Mathf.Sqrt (0.25f + 0.09f), Play.Player.Radius, 5);
		// The actor count is unchanged and the last actor has radius 0.5, so a new NPC replaces
		// the eaten one.
		Assert.Equal (count, ActorManager.Instance.GetActors ().Count);
		Assert.Equal (0.5f, ActorManager.Instance.GetActors ().Last.Value.Radius);
		Assert.Contains ("AudioSource.Play: big", output);

		Play.EatPlayer ();
		Assert.Equal (GameRuntime.State.GAMEOVER, GameRuntime.Instance.state);
		Assert.False (Play.Player.gameObject.activeSelf);
		Assert.True (Program.Panel ("GameOverPanel"));
		float size = Camera.main.orthographicSize;
		Play.Frames (10);
		// After game over the camera widens by 0.2 over 10 frames.
		Assert.Equal (size + 0.2f, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void Eat_EnterOnlyTouchesAndTheThresholdCounts ()
	{
		Play.Launch ();
		Play.Player.transform.localPosition = new Vector3 (0, 0, -1);
		// 0.46 apart: touching, but not covered (0.5 - 0.2 * 0.3 = 0.44).
		Actor near = Npc (0.46f, 0, 0.3f).GetActor ();
		Play.Frames (2);
		Assert.True (near != null);
		Assert.Equal (0.5f, Play.Player.Radius);
		// 0.42 apart: the first step only enters, the next one eats.
		Actor covered = Npc (0, 0.42f, 0.3f).GetActor ();
		// The physics step sends OnTriggerEnter2D on the first overlapping step and
		// OnTriggerStay2D later, and only the later one eats.
		Play.Frames (1);
		Assert.True (covered != null);
		Play.Frames (1);
		Assert.True (covered == null);
		// Equal radii never eat.
		Actor twin = Npc (0.1f, 0, Play.Player.Radius).GetActor ();
		Play.Frames (2);
		Assert.True (twin != null);
	}

	[Fact]
	public void NpcAi_ThinksOnItsTimerAndFleesOnContact ()
	{
		Play.Launch ();
		NpcActorController npc = Npc (20, 10, 1);
		// No AI state exists until the first frame runs.
		Assert.Null (StateOf (npc));
		Play.Frames (1);
		Assert.NotNull (StateOf (npc));

		npc.SetStragegy (new NpcStragegySeek (npc));
		// The centres are 2.5 apart, below the summed radii 1 + 2 = 3, so the discs touch and the
		// seeker flees from the larger one.
		Npc (20, 7.5f, 2);
		Play.Frames (1);
		Assert.Equal ("AIStateFlee", StateOf (npc));
	}

	[Fact]
	public void NpcAi_EachStrategyPicksItsState ()
	{
		Play.Launch ();
		NpcActorController npc = Npc (20, 10, 1);
		NpcStragegyBase[] strategies = { new NpcStragegyWander (npc), new NpcStragegySeek (npc), new NpcStragegyFlee (npc), new NpcStragegySeekFlee (npc) };
		foreach (NpcStragegyBase strategy in strategies) {
			npc.SetStragegy (strategy);
			npc.Think ();
			Assert.Equal ("AIStateWander", StateOf (npc));
		}
		// A smaller disc 1.4 apart is sought, except by the wanderer and the fleer.
		Npc (23, 10, 0.6f);
		string[] withSmall = { "AIStateWander", "AIStateSeek", "AIStateWander", "AIStateSeek" };
		// A larger disc 0.5 apart as well is fled, except by the wanderer and the seeker.
		string[] withLarge = { "AIStateWander", "AIStateSeek", "AIStateFlee", "AIStateFlee" };
		for (int i = 0; i < strategies.Length; ++i) {
			npc.SetStragegy (strategies [i]);
			npc.Think ();
			Assert.Equal (withSmall [i], StateOf (npc));
		}
		Actor large = Npc (20, 7.5f, 1.5f).GetActor ();
		for (int i = 0; i < strategies.Length; ++i) {
			npc.SetStragegy (strategies [i]);
			npc.Think ();
			Assert.Equal (withLarge [i], StateOf (npc));
			// Touching the smaller player leaves the state as it was.
			strategies [i].OnCollide (Play.Player);
			Assert.Equal (withLarge [i], StateOf (npc));
		}
		// Contact with a larger disc makes all but the wanderer flee.
		string[] onContact = { "AIStateWait", "AIStateFlee", "AIStateFlee", "AIStateFlee" };
		for (int i = 0; i < strategies.Length; ++i) {
			npc.SetStragegy (strategies [i]);
			// Each run first resets the state to Wait so that a change made by OnCollide can be
			// seen.
			npc.SetState (new AIStateWait (npc));
			strategies [i].OnCollide (large);
			Assert.Equal (onContact [i], StateOf (npc));
		}
		// A smaller player within 2 is chased by the fleer.
		npc.transform.localPosition = new Vector3 (1, 1, -1);
		npc.SetStragegy (strategies [2]);
		npc.Think ();
		Assert.Equal ("AIStateSeek", StateOf (npc));
		npc.SetState (new AIStateSeek (npc, Play.Player));
		Play.Frames (1);
		Assert.True (npc.GetActor ().TargetDir.x < 0 && npc.GetActor ().TargetDir.y < 0);
	}

	[Fact]
	public void NpcAi_OutwardHeadingTurnsInwardAtEachEdge ()
	{
		Play.Launch ();
		NpcActorController npc = Npc (0, 0, 1);
		Vector2[] at = { new Vector2 (48.95f, 0), new Vector2 (-48.95f, 0), new Vector2 (0, 28.95f), new Vector2 (0, -28.95f) };
		Vector2[] outward = { new Vector2 (1, 0), new Vector2 (-1, 0), new Vector2 (0, 1), new Vector2 (0, -1) };
		for (int i = 0; i < at.Length; ++i) {
			npc.transform.localPosition = new Vector3 (at [i].x, at [i].y, -1);
			npc.TargetToDir (outward [i]);
			// Near each edge an outward heading is reversed and an inward one is kept; at x 40 an
			// outward heading stays as it is.
			Assert.Equal (outward [i] * -1, npc.GetActor ().TargetDir);
			npc.TargetToDir (outward [i] * -1);
			Assert.Equal (outward [i] * -1, npc.GetActor ().TargetDir);
		}
		npc.transform.localPosition = new Vector3 (40, 0, -1);
		npc.TargetToDir (new Vector2 (1, 0));
		Assert.Equal (new Vector2 (1, 0), npc.GetActor ().TargetDir);
	}

	[Fact]
	public void BackToStart_ClearsTheMapAndResetsThePlayer ()
	{
		Play.Playing ();
		Play.EatPlayer ();
		Assert.Equal (GameRuntime.State.GAMEOVER, GameRuntime.Instance.state);
		Play.Click ("GameOverPanel", "onClick");
		// One frame after the click, the game is back in PREPARE.
		Play.Frames (1);
		Assert.Equal (GameRuntime.State.PREPARE, GameRuntime.Instance.state);
		Assert.Empty (ActorManager.Instance.GetActors ());
		Assert.Equal (0, Foods ());
		Assert.Empty (Object.FindObjectsOfType<NpcActorController> ());
		Assert.True (Play.Player.gameObject.activeSelf);
		Assert.Equal (0.5f, Play.Player.Radius);
		Assert.Equal (new Vector3 (0, 0, -1), Play.Player.transform.localPosition);
		Assert.True (Program.Panel ("GameStartPanel"));
		Assert.False (Program.Panel ("GameOverPanel"));
		Assert.Equal (3, Camera.main.orthographicSize);
	}
}
