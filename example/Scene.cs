/*
 * Builds the game's whole object tree in code within a fresh scene. The objects are a camera, a
 * map, the player and NPC discs, a food template, the managers and three dialog panels. Build
 * wires the references between these objects as it creates them. Child and Disc make the repeated
 * pieces. Program reads several of these objects back by name, so the names here are part of what
 * it relies on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene that Unity would load, in a new empty scene. GameRuntime comes last, so its
/// Start runs after every other Start.
/// </summary>
public static class Scene
{
	public static void Build ()
	{
		// Discards any earlier scene, its pending destroys and its coroutines, and resets the
		// frame count and input, so Build can run again.
		Engine.NewScene ();

		GameObject camera = new GameObject ("Main Camera");
		// Camera.main finds the camera only by this tag.
		camera.tag = "MainCamera";
		// In the orthographic view, 7 is half the visible height in world units.
		camera.AddComponent<Camera> ().orthographicSize = 7;
		camera.AddComponent<AudioSource> ();
		camera.AddComponent<FollowCamera> ();

		GameObject map = new GameObject ("Map");
		map.transform.localScale = new Vector3 (100, 60, 1);
		map.AddComponent<GameMap> ();
		map.AddComponent<MapController> ();

		Transform actors = new GameObject ("Actors").transform;
		GameObject player = Disc<PlayerController> ("Player", actors);
		player.tag = "Player";
		PlayerController controller = player.GetComponent<PlayerController> ();
		controller.Arrow = Child ("Arrow", player.transform).transform;

		GameObject npc = Disc<NpcActorController> ("NpcTemplate", actors);

		GameObject food = new GameObject ("FoodTemplate");
		// The food template is inactive before any of its components is added.
		food.SetActive (false);
		food.tag = "Food";
		food.transform.parent = actors;
		food.AddComponent<Actor> ();
		food.AddComponent<FoodView> ();
		food.AddComponent<MeshRenderer> ();
		food.AddComponent<CircleCollider2D> ();

		ActorManager manager = new GameObject ("ActorManager").AddComponent<ActorManager> ();
		manager.PlayerObject = player.GetComponent<Actor> ();
		manager.NpcTempate = npc.GetComponent<Actor> ();
		manager.FoodTemplate = food.GetComponent<Actor> ();

		GameObject sound = new GameObject ("SoundManager");
		Child ("small", sound.transform).AddComponent<AudioSource> ();
		Child ("big", sound.transform).AddComponent<AudioSource> ();
		sound.AddComponent<SoundManager> ();

		GameObject start = new GameObject ("GameStartPanel");
		// Each dialog keeps its content under a child named "Panel". Program.Panel reports that
		// child's activeInHierarchy.
		GameObject startPanel = Child ("Panel", start.transform);
		GameStartPanel startDialog = start.AddComponent<GameStartPanel> ();
		// Program.Active finds SoundDisableMark and RandomButton by these names under
		// GameStartPanel, so renaming them breaks the sound line of Show.
		startDialog.SoundDisableMark = Child ("SoundDisableMark", startPanel.transform);
		startDialog.RandomButton = Child ("RandomButton", startPanel.transform);

		GameObject scene = new GameObject ("GameScenePanel");
		GameObject scenePanel = Child ("Panel", scene.transform);
		scene.AddComponent<GameScenePanel> ();
		// The score text lives under the scene panel, but it is referenced by the player's
		// controller, and Show prints it.
		controller.scoreLabel = Child ("ScoreLabel", scenePanel.transform).AddComponent<Text> ();
		GameObject joystick = Child ("Joystick", scenePanel.transform);
		DirectionController direction = joystick.AddComponent<DirectionController> ();
		// Show reports the joystick as on when GameObject.Find returns an object named "Visual".
		direction.VisualObj = Child ("Visual", joystick.transform);
		direction.Pointer = Child ("Pointer", direction.VisualObj.transform).transform;

		GameObject over = new GameObject ("GameOverPanel");
		Child ("Panel", over.transform);
		over.AddComponent<GameOverPanel> ();

		new GameObject ("GameRuntime").AddComponent<GameRuntime> ();
	}

	public static GameObject Child (string name, Transform parent)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		// The new object is returned with an identity local transform under parent, and with no
		// components beyond its transform.
		return go;
	}

	/// <summary>
	/// A player or NPC: Actor, its controller, ActorView, MeshRenderer, CircleCollider2D and
	/// Rigidbody2D.
	/// </summary>
	static GameObject Disc<T> (string name, Transform parent) where T : ActorController, new()
	{
		GameObject go = Child (name, parent);
		go.AddComponent<Actor> ();
		go.AddComponent<T> ();
		go.AddComponent<ActorView> ();
		go.AddComponent<MeshRenderer> ();
		go.AddComponent<CircleCollider2D> ();
		go.AddComponent<Rigidbody2D> ();
		return go;
	}
}
