/*
 * Tests the dialog stack, the tween helpers, the GameUtils helpers, SegmentUpdater and the meshes
 * and textures the game views share. Probe records which stack callbacks a dialog gets, and Dialog
 * builds a GameObject whose Panel child carries appear and disappear clips so Show and Close have
 * animations to play. Time moves only through Play.Frames, and the tests expect a 0.1 second clip,
 * tween or delay to be over after six frames but not after four. Most tests start with
 * Play.Launch, which builds a new scene and runs one frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	/// <summary>
	/// Appends one word per callback, so the tests can check both which stack events fired and
	/// their order.
	/// </summary>
	public class Probe : UIDialogBase
	{
		public string log = "";
		public override void OnLoseTop () { log += "lose "; }
		public override void OnBecomeTop () { log += "top "; }
		public override void OnBackKey () { log += "back "; }
	}

	/// <summary>
	/// Adds an Animation holding a clip of the given name and one named with " disappear" appended,
	/// each 0.1 seconds long.
	/// </summary>
	static Animation Clips (GameObject go, string name)
	{
		Animation anim = go.AddComponent<Animation> ();
		anim.AddClip (new AnimationClip { name = name, length = 0.1f }, name);
		anim.AddClip (new AnimationClip { name = name + " disappear", length = 0.1f }, name + " disappear");
		return anim;
	}

	/// <summary>
	/// The panel's clips are named after the dialog plus " appear", so Show is expected to play
	/// "&lt;name&gt; appear" and Close "&lt;name&gt; appear disappear".
	/// </summary>
	static Probe Dialog (string name)
	{
		GameObject go = new GameObject (name);
		Clips (Scene.Child ("Panel", go.transform), name + " appear");
		return go.AddComponent<Probe> ();
	}

	/// <summary>
	/// Stacked dialogs are told apart by their local z, which the tests expect to step by -10 per
	/// level, starting at 0.
	/// </summary>
	static float Z (Component c)
	{
		return c.transform.localPosition.z;
	}

	[Fact]
	public void Dialog_ShowAndCloseCallBackOnceAndHide ()
	{
		Play.Launch ();
		Probe dialog = Dialog ("quiz");
		Animation anim = dialog.Panel.GetComponent<Animation> ();
		List<int> flags = new List<int> ();
		// Every flag passed on close is recorded, so a second callback would show up as a second
		// entry.
		dialog.Show (flag => flags.Add (flag));
		Assert.True (dialog.IsTop ());
		Assert.True (anim.IsPlaying ("quiz appear"));
		// The dialog leaves the stack at once but stays active while its disappear clip plays; it
		// is hidden only after the clip ends.
		dialog.Close (3);
		Assert.Equal (0, UIDialogManager.instance.GetDialogDepth ());
		Assert.True (anim.IsPlaying ("quiz appear disappear"));
		Assert.True (dialog.gameObject.activeSelf);
		Play.Frames (6);
		Assert.False (dialog.gameObject.activeSelf);
		// Closing an already closed dialog must not call the callback again, so flags holds only
		// the 3.
		dialog.Close (4);
		Assert.Equal (new[] { 3 }, flags);
	}

	[Fact]
	public void Dialog_StackOrdersTellsTheTopAndTakesTheBackKey ()
	{
		Play.Launch ();
		UIDialogManager manager = UIDialogManager.instance;
		Probe a = Dialog ("a"), b = Dialog ("b"), c = Dialog ("c");
		a.PushThis ();
		b.PushThis ();
		c.PushThis ();
		// Only the dialog being covered is told it lost the top, so a gets one "lose" from b and
		// nothing from c; c, third on the stack, sits at z = -20.
		Assert.Equal ("lose ", a.log);
		Assert.Equal (-20, Z (c));
		// Taking out one below the top leaves the top and closes the gap.
		Assert.True (manager.PopDialog (b));
		// A second pop of the same dialog reports false since it is no longer stacked.
		Assert.False (manager.PopDialog (b));
		Assert.Equal ("", c.log);
		// c drops from the third level to the second, so from -20 to -10.
		Assert.Equal (-10, Z (c));
		Assert.Same (c, manager.PopTop ());
		// Popping c makes a the top again, adding "top" to its log.
		Assert.Equal ("lose top ", a.log);
		// A lower dialog pushed again moves to the top.
		b.PushThis ();
		a.PushThis ();
		Assert.Same (a, manager.GetTop ());
		Assert.Equal (2, manager.GetDialogDepth ());
		// a is now second at -10 and b at the bottom at 0.
		Assert.Equal (-10, Z (a));
		Assert.Equal (0, Z (b));
		// Escape goes to the top dialog's OnBackKey instead of the quit prompt, so nothing about
		// quitting is printed.
		string output = Play.Output (() => { Input.PressKey (KeyCode.Escape); Play.Frames (1); });
		Assert.EndsWith ("back ", a.log);
		Assert.DoesNotContain ("quit", output);
		manager.PopAll ();
		Assert.Null (manager.GetTop ());
		// On an empty stack both GetTop and PopTop give null.
		Assert.Null (manager.PopTop ());
	}

	[Fact]
	public void Tweens_ChainOneAfterAnotherThenCallBackOnce ()
	{
		Play.Launch ();
		GameObject go = new GameObject ("tweened");
		int done = 0;
		// The four steps run one after another, each 0.1 seconds; after six frames only the move
		// has finished and the scale is still short of 2.
		new TweenCompositor ().MoveTo (0.1f, new Vector3 (1, 0, 0)).ScaleTo (0.1f, Vector3.one * 2)
			.RotateTo (0.1f, Quaternion.Euler (0, 0, 90)).RotateEulerTo (0.1f, Vector3.zero, new Vector3 (0, 0, 180))
			.Apply (go, () => done++);
		Play.Frames (6);
		Assert.Equal (new Vector3 (1, 0, 0), go.transform.localPosition);
		Assert.True (go.transform.localScale.x < 2);
		// The last step ends at 180 degrees about z, whose quaternion has z = 1.
		Play.Frames (30);
		Assert.Equal (Vector3.one * 2, go.transform.localScale);
		Assert.Equal (1, go.transform.localRotation.z, 4);
		// The callback runs once for the whole chain, not once per step.
		Assert.Equal (1, done);

		new TweenCompositor ().MoveTo (0.1f, Vector3.zero).Apply (go);
		// A compositor with no steps is expected not to call its callback, so done stays 1 while
		// the earlier move brings the object back to the origin.
		new TweenCompositor ().Apply (go, () => done++);
		Play.Frames (10);
		Assert.Equal (Vector3.zero, go.transform.localPosition);
		Assert.Equal (1, done);
	}

	[Fact]
	public void Tweens_RepeatUntilStopped ()
	{
		Play.Launch ();
		GameObject go = new GameObject ("looped");
		new TweenCompositor ().MoveTo (0.1f, new Vector3 (1, 0, 0)).MoveTo (0.1f, Vector3.zero).ApplyRepeat (go);
		// The out-and-back moves take 0.2 seconds in all, so a tweener still enabled after 23
		// frames shows the chain has looped.
		Play.Frames (23);
		Assert.Contains (go.GetComponents<UITweener> (), t => t.enabled);
		// The tweeners are gone only after a frame; the position must then stay where it was.
		TweenCompositor.StopTweens (go);
		Play.Frames (1);
		Assert.Empty (go.GetComponents<UITweener> ());
		Vector3 at = go.transform.localPosition;
		Play.Frames (5);
		Assert.Equal (at, go.transform.localPosition);
	}

	[Fact]
	public void Tweens_VolumeFadesAndEulerTurnsAlongItsPath ()
	{
		Play.Launch ();
		GameObject go = new GameObject ("music");
		AudioSource source = go.AddComponent<AudioSource> ();
		// A fade to 0 leaves the source disabled, and a zero-length fade to 0.5 applies at once
		// and enables it again.
		TweenVolume.Begin (go, 0.1f, 0);
		Play.Frames (6);
		Assert.Equal (0, source.volume);
		Assert.False (source.enabled);
		TweenVolume.Begin (go, 0, 0.5f);
		Assert.Equal (0.5f, source.volume);
		Assert.True (source.enabled);
		AudioSource inChild = Scene.Child ("child", new GameObject ("parent").transform).AddComponent<AudioSource> ();
		// Begin on the parent reaches an AudioSource on its child.
		TweenVolume.Begin (inChild.transform.parent.gameObject, 0, 0.3f);
		Assert.Equal (0.3f, inChild.volume);

		// The tween turns through all 720 degrees: half way is 360 degrees, which gives w = -1,
		// and a quarter is 180, which gives z = 1.
		RotateEulerTween turn = RotateEulerTween.Begin (go, 1, Vector3.zero, new Vector3 (0, 0, 720));
		turn.Sample (0.5f, false);
		Assert.Equal (-1, go.transform.localRotation.w, 4);
		turn.Sample (0.25f, false);
		Assert.Equal (1, go.transform.localRotation.z, 4);
		// A zero duration sets the end rotation at once; 90 degrees about z gives z = sin 45°.
		RotateEulerTween.Begin (go, 0, Vector3.zero, new Vector3 (0, 0, 90));
		Assert.Equal (Mathf.Sin (Mathf.PI / 4), go.transform.localRotation.z, 4);
	}

	[Fact]
	public void GameUtils_FindsRemovesAndFormats ()
	{
		Play.Launch ();
		Transform root = new GameObject ("root").transform;
		Transform deep = Scene.Child ("target", Scene.Child ("a", root).transform).transform;
		Assert.Same (deep, GameUtils.FindChildRecursive (root, "target"));
		Transform later = Scene.Child ("target", root).transform;
		// Once a direct child named target is added, it is returned instead of the deeper one.
		Assert.Same (later, GameUtils.FindChildRecursive (root, "target"));
		Assert.Null (GameUtils.FindChildRecursive (root, "none"));
		// Children are expected to be gone only after a frame has run.
		GameUtils.RemoveAllChildren (root);
		Play.Frames (1);
		Assert.Equal (0, root.childCount);
		// 105 is expected as "1O5", its zero written as the letter O.
		Assert.Equal ("1O5", GameUtils.NumWithO (105));
		Assert.Equal (new Vector3 (1, 2, 3), GameUtils.ConvertToV3 (new Vector4 (1, 2, 3, 4)));
		Assert.Equal (new Vector2 (1, 2), GameUtils.ConvertToV2 (new Vector3 (1, 2, 3)));
		// Only x and y count: the z values are dropped, leaving 3² + 4² = 25.
		Assert.Equal (25, GameUtils.DistSqVector2 (new Vector3 (0, 0, 5), new Vector3 (3, 4, 0)));
	}

	[Fact]
	public void GameUtils_DelaysAndPlaysAnimations ()
	{
		Play.Launch ();
		int calls = 0;
		// A zero delay runs the callback within the call itself.
		GameUtils.Delay (0, () => calls++);
		Assert.Equal (1, calls);
		GameUtils.Delay (0.1f, () => calls++);
		Play.Frames (4);
		Assert.Equal (1, calls);
		Play.Frames (2);
		Assert.Equal (2, calls);

		Animation anim = Clips (new GameObject ("animated"), "spin");
		// An unknown clip name runs the callback at once; a known clip runs it only when the clip
		// ends.
		GameUtils.PlayAnimAndExec (anim, "missing", () => calls++);
		Assert.Equal (3, calls);
		GameUtils.PlayAnimAndExec (anim, "spin", () => calls++);
		Assert.True (anim.IsPlaying ("spin"));
		Assert.Equal (3, calls);
		Play.Frames (6);
		Assert.Equal (4, calls);
	}

	[Fact]
	public void GameUtils_PlacesIconsInARow ()
	{
		Play.Launch ();
		GameObject icon = Scene.Child ("icon", new GameObject ("row").transform);
		Transform row = icon.transform.parent;
		// Collects x of the active children only, so copies left hidden do not count.
		float[] Xs () { return Enumerable.Range (0, row.childCount).Where (i => row.GetChild (i).gameObject.activeSelf).Select (i => row.GetChild (i).localPosition.x).ToArray (); }
		// Three icons 2 apart aligned left start at x = 0 and take y from the given position;
		// aligned right they end at 0 instead.
		GameUtils.PlaceIcons (icon, new Vector3 (0, 5, 0), 3, 2, TextAlignment.Left);
		Assert.Equal (new float[] { 0, 2, 4 }, Xs ());
		Assert.Equal (5, row.GetChild (2).localPosition.y);
		GameUtils.PlaceIcons (icon, Vector3.zero, 3, 2, TextAlignment.Right);
		Assert.Equal (new float[] { -4, -2, 0 }, Xs ());
		// Centred, four icons 1 apart run from -1.5 to 1.5, with the row's middle at x = 0.
		GameUtils.PlaceIcons (icon, Vector3.zero, 4, 1, TextAlignment.Center);
		Assert.Equal (new float[] { -1.5f, -0.5f, 0.5f, 1.5f }, Xs ());
		GameUtils.PlaceIcons (icon, Vector3.zero, 3, 1, TextAlignment.Center);
		Assert.Equal (new float[] { -1, 0, 1 }, Xs ());
		// The shorter row reuses the four children made before and leaves one inactive rather than
		// removing it.
		Assert.Equal (4, row.childCount);
	}

	[Fact]
	public void GameUtils_RaysAndCameraView ()
	{
		Play.Launch ();
		Ray ray = new Ray (new Vector3 (0, 0, -10), new Vector3 (0, 0, 2));
		Vector3 hit = Vector3.zero;
		// The ray from z = -10 along +z first meets the unit sphere at its near side, z = -1, even
		// though the direction has length 2.
		Assert.True (GameUtils.RayShpereIntersection (ray, Vector3.zero, 1, ref hit));
		Assert.Equal (new Vector3 (0, 0, -1), hit);
		Vector3 untouched = new Vector3 (9, 9, 9);
		// A miss returns false and leaves the ref argument as it was.
		Assert.False (GameUtils.RayShpereIntersection (ray, new Vector3 (5, 0, 0), 1, ref untouched));
		Assert.Equal (new Vector3 (9, 9, 9), untouched);

		// The prepare screen's camera: size 3 at (0, 0, -10).
		Camera camera = Camera.main;
		Assert.True (GameUtils.IsVisibleByCamera (new Bounds (Vector3.zero, Vector3.one), camera));
		// With half-height 3, a unit box at y = 3.4 reaches down to 2.9 and is seen, while at y =
		// 4 its bottom edge of 3.5 lies outside.
		Assert.True (GameUtils.IsVisibleByCamera (new Bounds (new Vector3 (0, 3.4f, 0), Vector3.one), camera));
		Assert.False (GameUtils.IsVisibleByCamera (new Bounds (new Vector3 (0, 4, 0), Vector3.one), camera));
		// A box at z = -20 is behind the camera at z = -10.
		Assert.False (GameUtils.IsVisibleByCamera (new Bounds (new Vector3 (0, 0, -20), Vector3.one), camera));
	}

	[Fact]
	public void SegmentUpdater_CyclesSkipsAndWraps ()
	{
		float[] times = { 1, 2, 0.5f };
		// Durations 1, 2 and 0.5 make a 3.5 second cycle, and each Update adds its time to the
		// total.
		SegmentUpdater segments = new SegmentUpdater (3, i => times [i]);
		segments.Update (0.5f);
		Assert.Equal ((0, 1, 0.5f), (segments.GetCurIndex (), segments.GetNextIndex (), segments.GetLerpFactor ()));
		segments.Update (1);
		// Total 1.5 is 0.5 into segment 1, which lasts 2, so the factor is 0.25.
		Assert.Equal ((1, 2, 0.25f), (segments.GetCurIndex (), segments.GetNextIndex (), segments.GetLerpFactor ()));
		segments.Update (2);
		// Total 3.5 is a whole cycle, so it wraps to the start of segment 0.
		Assert.Equal ((0, 1, 0f), (segments.GetCurIndex (), segments.GetNextIndex (), segments.GetLerpFactor ()));
		segments.Update (3.25f);
		// Total 6.75 is 3.25 into the second cycle, 0.25 into segment 2 of length 0.5; the next
		// index wraps to 0.
		Assert.Equal ((2, 0, 0.5f), (segments.GetCurIndex (), segments.GetNextIndex (), segments.GetLerpFactor ()));
		segments.Reset ();
		Assert.Equal ((0, 1, 0f), (segments.GetCurIndex (), segments.GetNextIndex (), segments.GetLerpFactor ()));
	}

	[Fact]
	public void Views_ShareOneDiscMeshAndColourEachPellet ()
	{
		Play.Playing ();
		Mesh disc = Play.Player.GetComponent<MeshFilter> ().mesh;
		// The player's disc has 60 triangles, and every NPC uses that same Mesh object.
		Assert.Equal (60, disc.triangles.Length / 3);
		Assert.All (Object.FindObjectsOfType<NpcActorController> (), npc => Assert.Same (disc, npc.GetComponent<MeshFilter> ().mesh));
		Actor[] foods = Object.FindObjectsOfType<Actor> ().Where (a => a.tag == "Food").ToArray ();
		Mesh pellet = foods [0].GetComponent<MeshFilter> ().mesh;
		Assert.Equal (10, pellet.triangles.Length / 3);
		// Every pellet shares one 10-triangle mesh.
		Assert.All (foods, f => Assert.Same (pellet, f.GetComponent<MeshFilter> ().mesh));
		// A copy of a pellet, like a prefab, already carries its MeshFilter.
		GameObject copy = (GameObject)Object.Instantiate (foods [0].gameObject);
		Play.Frames (1);
		Assert.Same (pellet, copy.GetComponent<MeshFilter> ().mesh);
		Color a = foods [0].GetComponent<MeshRenderer> ().material.color, b = foods [1].GetComponent<MeshRenderer> ().material.color;
		Assert.NotEqual (a, b);
		// Two pellets get different colours, and no channel of the first is above 0.5.
		Assert.InRange (Mathf.Max (a.r, Mathf.Max (a.g, a.b)), 0, 0.5f);
	}

	[Fact]
	public void MaterialCache_LoadsOnceAndShufflesOnReset ()
	{
		// The texture list is private and static, so it is read by reflection to check that a
		// second LoadTextures keeps the same list object.
		FieldInfo field = typeof(MaterialCache).GetField ("textures", BindingFlags.NonPublic | BindingFlags.Static);
		MaterialCache.LoadTextures ();
		List<Texture2D> textures = (List<Texture2D>)field.GetValue (null);
		MaterialCache.LoadTextures ();
		Assert.Same (textures, field.GetValue (null));
		Assert.Equal (2, textures.Count);
		HashSet<string> orders = new HashSet<string> ();
		for (int i = 0; i < 20; ++i) {
			// Each Reset may reorder the two textures, so across 20 resets both are expected to
			// come first at least once; GetTexture may also give null.
			MaterialCache.Reset ();
			orders.Add (textures [0].name);
			Assert.Contains (MaterialCache.GetTexture (), textures.Append (null));
		}
		Assert.Equal (2, orders.Count);
	}
}
