/*
 * Base component for actors: it caches the Actor component, places and sizes the actor through
 * init, and gives its material a random texture or, when none comes back, a random tint.
 */
using UnityEngine;

public class ActorController : MonoBehaviour
{
	protected Actor m_actor;

	public ActorController ()
	{
	}

	public Actor GetActor ()
	{
		// Looked up once and cached for later calls.
		if (m_actor == null) {
			m_actor = GetComponent<Actor> ();
		}
		return m_actor;
	}

	public virtual void init (float x, float y, float radius)
	{
		var actor = GetActor ();

		// Only x and y are replaced, so the existing z is kept.
		var pos = transform.localPosition;
		pos.x = x;
		pos.y = y;
		transform.localPosition = pos;
		actor.Radius = radius;
	}

	virtual protected void Awake ()
	{
	}

	virtual protected void Start ()
	{
	}

	virtual protected void Update ()
	{
	}

	public void SetRandomAvatar() {
		Texture2D texture = MaterialCache.GetTexture();
		MeshRenderer render = this.GetComponent<MeshRenderer> ();
		render.material.mainTexture = texture;
		if (texture == null) {
			// Absolute components of a random unit vector, scaled by 1.5, give a random colour
			// when there is no texture.
			var vec = Random.onUnitSphere;
			vec *= 1.5f;
			render.material.color = new Color (Mathf.Abs (vec.x), Mathf.Abs (vec.y), Mathf.Abs (vec.z));
		} else {
			// White so the texture keeps its own colours.
			render.material.color = Color.white;
		}
	}
}
