/*
 * Hunts the nearest smaller actor within gap 5, wandering when none qualifies, and flees at once
 * on touching a larger actor.
 */
using UnityEngine;

public class NpcStragegySeek : NpcStragegyBase
{
	public NpcStragegySeek (NpcActorController controller) : base(controller)
	{
	}

	override public void Think ()
	{
		Actor target = GetNearestSmallActor (5);
		if (target == null) {
			controller.SetState (new AIStateWander (controller, 0.3f));
		} else {
			controller.SetState (new AIStateSeek (controller, target));
		}
	}

	override public void OnCollide (Actor act)
	{
		if (act.Radius > controller.GetActor ().Radius) {
			controller.SetState (new AIStateFlee (controller, act));
		}
	}
}
