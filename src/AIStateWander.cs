/*
 * Picks one wandering goal in the constructor and keeps it, since Update is empty.
 */
using UnityEngine;

public class AIStateWander : AIStateBase
{
	private float factor;

	public AIStateWander (NpcActorController controller, float centerFactor) : base(controller)
	{
		this.factor = centerFactor;
		// A standing actor, or a roll below centerFactor (30% of the time with 0.3), heads for a
		// random map point; otherwise it turns relative to its heading.
		if (controller.GetActor ().MoveDir == Vector2.zero || Random.value < factor) {
			ToRandomPos ();
		} else {
			ToRandomDir ();
		}
	}

	private void ToRandomPos ()
	{
		Vector2 randomPos = GameMap.Instance.GetRandomPosInsideMap (controller.GetActor ().Radius);
		controller.TargetToPos (randomPos);
	}

	private void ToRandomDir ()
	{
		// Angles from 90° to 270° have a non-positive forward part in the actor's local frame, so
		// the turn is sideways or backward.
		float angle = Random.Range (Mathf.PI / 2, 3 * Mathf.PI / 2);
		controller.TargetToLocalDir (new Vector2 (Mathf.Cos (angle), Mathf.Sin (angle)));
	}

	public override void Update (float dt)
	{
	}
}
