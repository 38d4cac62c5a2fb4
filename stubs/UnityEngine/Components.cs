// Stand-in for the Unity engine's built-in components, assets and services (Camera, AudioSource,
// Animation, meshes and materials, Resources, Application, Input, Time, Debug): the members that
// the callers use. Nothing renders and there is no sound device: playing a sound writes a line to
// standard error.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		/// <summary>
		/// The camera on the active object tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				foreach (Camera camera in Object.FindObjectsOfType<Camera> ()) {
					if (camera.tag == "MainCamera") {
						return camera;
					}
				}
				return null;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute = false;
		public float volume = 1;

		public void Play ()
		{
			System.Console.Error.WriteLine ("AudioSource.Play: " + name + (mute ? " (muted)" : ""));
		}
	}

	public class AnimationClip : Object
	{
		public float length = 0;
	}

	public class AnimationState
	{
		public AnimationClip clip;

		public string name { get; internal set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_states = new List<AnimationState> ();
		private string m_playing = null;

		public void AddClip (AnimationClip clip, string newName)
		{
			m_states.Add (new AnimationState { clip = clip, name = newName });
		}

		public AnimationClip GetClip (string name)
		{
			foreach (AnimationState state in m_states) {
				if (state.name == name) {
					return state.clip;
				}
			}
			return null;
		}

		public bool Play (string animation, PlayMode mode)
		{
			m_playing = GetClip (animation) != null ? animation : null;
			return m_playing != null;
		}

		public bool IsPlaying (string name)
		{
			return m_playing == name;
		}

		public IEnumerator GetEnumerator ()
		{
			return m_states.GetEnumerator ();
		}
	}

	public class Texture2D : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
		public Vector2[] uv2;

		public void MarkDynamic ()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture2D mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial = new Material ();
		private Material m_material;

		/// <summary>
		/// A copy of the shared material, made for this renderer on first use.
		/// </summary>
		public Material material {
			get {
				if (m_material == null) {
					m_material = new Material { color = sharedMaterial.color, mainTexture = sharedMaterial.mainTexture };
				}
				return m_material;
			}
		}
	}

	/// <summary>
	/// Assets from the Resources folder beside the program: a PNG gives a Texture2D named after
	/// the file, a .txt a TextAsset.
	/// </summary>
	public static class Resources
	{
		private static string Folder {
			get { return Path.Combine (System.AppContext.BaseDirectory, "Resources"); }
		}

		public static T Load<T> (string path) where T : Object
		{
			string dir = Path.GetDirectoryName (Path.Combine (Folder, path));
			if (Directory.Exists (dir)) {
				foreach (string file in Directory.GetFiles (dir, Path.GetFileName (path) + ".*")) {
					T asset = LoadFile (file) as T;
					if (asset != null) {
						return asset;
					}
				}
			}
			return null;
		}

		public static Object[] LoadAll (string path)
		{
			List<Object> assets = new List<Object> ();
			string dir = Path.Combine (Folder, path);
			if (Directory.Exists (dir)) {
				string[] files = Directory.GetFiles (dir);
				System.Array.Sort (files);
				foreach (string file in files) {
					Object asset = LoadFile (file);
					if (asset != null) {
						assets.Add (asset);
					}
				}
			}
			return assets.ToArray ();
		}

		private static Object LoadFile (string file)
		{
			string name = Path.GetFileNameWithoutExtension (file);
			switch (Path.GetExtension (file).ToLowerInvariant ()) {
			case ".png":
				return new Texture2D { name = name };
			case ".txt":
				return new TextAsset { name = name, text = File.ReadAllText (file) };
			default:
				return null;
			}
		}
	}

	public static class Application
	{
		private static string m_dataPath = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create), "unity-player");

		/// <summary>
		/// A writable folder for this user, made when missing.
		/// </summary>
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory (m_dataPath);
				return m_dataPath;
			}
			set { m_dataPath = value; }
		}

		/// <summary>
		/// Set by Quit; the host's loop ends.
		/// </summary>
		public static bool quitRequested { get; internal set; }

		public static void Quit ()
		{
			quitRequested = true;
		}
	}

	/// <summary>
	/// The host sets the mouse (a finger) and presses keys; a pressed key is down for one frame.
	/// </summary>
	public static class Input
	{
		private static bool m_mouseHeld = false;
		private static HashSet<KeyCode> m_keysDown = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton (int button)
		{
			return button == 0 && m_mouseHeld;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return m_keysDown.Contains (key);
		}

		public static void SetMouse (bool held, Vector3 position)
		{
			m_mouseHeld = held;
			mousePosition = position;
		}

		public static void PressKey (KeyCode key)
		{
			m_keysDown.Add (key);
		}

		internal static void EndFrame ()
		{
			m_keysDown.Clear ();
		}

		internal static void Reset ()
		{
			SetMouse (false, Vector3.zero);
			EndFrame ();
		}
	}

	/// <summary>
	/// Each frame is one fixed step of 0.02 s.
	/// </summary>
	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		public const float deltaTime = fixedDeltaTime;
		public const float smoothDeltaTime = fixedDeltaTime;

		public static float time {
			get { return Engine.frameCount * fixedDeltaTime; }
		}
	}

	/// <summary>
	/// There is no console window: each message is one line on standard error.
	/// </summary>
	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.Error.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			System.Console.Error.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message)
		{
			System.Console.Error.WriteLine ("Error: " + message);
		}

		public static void LogError (object message, Object context)
		{
			LogError (message);
		}

		public static void DebugBreak ()
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
}
