/*
 * Defines the playing area as a rectangle centred on the origin and sized from the object's scale,
 * and keeps actors and spawn points inside it.
 */
using UnityEngine;

/// <summary>
/// Game map.
/// </summary>
public class GameMap : Singleton<GameMap> {

	public int Width = 0;
	public int Height = 0;

	private Rect rect;
	public Rect WorldRect{
		get {
			return rect;
		}
	}

	void Start () {
		Transform trans = this.transform;
		Width = Mathf.RoundToInt(trans.localScale.x);
		Height = Mathf.RoundToInt(trans.localScale.y);
		rect = new Rect (-Width * 0.5f, -Height * 0.5f, Width, Height);
	}

	// the actor can only be placed in map
	public void LimitActor(Actor actor){
		Vector3 localPos = actor.transform.localPosition;
		float radius = actor.Radius;
		float xMin = rect.xMin + radius;
		float xMax = rect.xMax - radius;
		float yMin = rect.yMin + radius;
		float yMax = rect.yMax - radius;
		// Clamps the centre so the whole circle stays inside: with a width of 100 and a radius of
		// 2, x can range from -48 to 48.
		localPos.x = Mathf.Clamp (localPos.x, xMin, xMax);
		localPos.y = Mathf.Clamp (localPos.y, yMin, yMax);
		actor.transform.localPosition = localPos;
	}

	public Vector2 GetRandomPosInsideMap(float radius){
		// Width / 2 is integer division, so a width of 101 gives 50 before the radius is
		// subtracted.
		float xMax = Width / 2 - radius;
		float yMax = Height / 2 - radius;

		return new Vector2 (Random.Range (-xMax, xMax), Random.Range (-yMax, yMax));
	}
}
