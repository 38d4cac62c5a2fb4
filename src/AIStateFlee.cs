/*
 * Each update steers the NPC straight away from a target actor by aiming at the target's position
 * mirrored through the NPC.
 */
using UnityEngine;

public class AIStateFlee : AIStateBase
{
	private Actor target;

	public AIStateFlee (NpcActorController controller, Actor target) : base(controller)
	{
		this.target = target;
	}

	public override void Update (float dt)
	{
		base.Update (dt);
		if (target != null) {
			Vector2 center = GameUtils.ConvertToV2 (controller.transform.localPosition);
			// Example: NPC at (1,1) and target at (3,2) give aim point (2,2)-(3,2) = (-1,0),
			// directly opposite the target.
			controller.TargetToPos (center * 2 - GameUtils.ConvertToV2 (target.transform.localPosition));
		}
	}
}
