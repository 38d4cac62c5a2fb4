using UnityEngine;

/// <summary>
/// Gives the cached instance of T, or the scene's active T when none is cached or the cached one
/// was destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_instance = null;

	public static T Instance {
		get {
			if (m_instance == null) {
				m_instance = Object.FindObjectOfType<T> ();
			}
			return m_instance;
		}
	}
}
