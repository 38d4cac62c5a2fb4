/*
 * Each update re-aims the NPC at its target's current position, so the chase follows a moving
 * target; a null target changes nothing.
 */
using UnityEngine;

public class AIStateSeek : AIStateBase
{
	private Actor target;

	public AIStateSeek (NpcActorController controller, Actor target) : base(controller)
	{
		this.target = target;
	}

	public override void Update (float dt)
	{
		base.Update (dt);
		if (target != null) {
			controller.TargetToPos (GameUtils.ConvertToV2 (target.transform.localPosition));
		}
	}
}
