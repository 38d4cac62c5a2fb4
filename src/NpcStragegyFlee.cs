/*
 * Flees larger neighbours, yet chases the player when the player is smaller and close.
 */
using UnityEngine;

public class NpcStragegyFlee : NpcStragegyBase
{
	public NpcStragegyFlee (NpcActorController controller) : base(controller)
	{
	}

	override public void Think ()
	{
		var player = PlayerController.Instance.GetActor ();
		var actor = controller.GetActor ();
		// A smaller player with DistSqVector2 under 4 is chased; otherwise the nearest larger
		// actor within gap 2 is fled, or the NPC wanders.
		if (player.Radius < actor.Radius 
			&& GameUtils.DistSqVector2 (player.transform.localPosition, actor.transform.localPosition) < 4) {
			controller.SetState (new AIStateSeek (controller, player));
		} else {
			Actor target = GetNearestLargeActor (2);
			if (target == null) {
				controller.SetState (new AIStateWander (controller, 0.3f));
			} else {
				controller.SetState (new AIStateFlee (controller, target));
			}
		}
	}

	override public void OnCollide (Actor act)
	{
		// Touching a larger actor switches to fleeing at once, without waiting for the next Think;
		// equal or smaller actors are ignored.
		if (act.Radius > controller.GetActor ().Radius) {
			controller.SetState (new AIStateFlee (controller, act));
		}
	}
}
