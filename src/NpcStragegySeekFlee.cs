/*
 * Combines chasing and fleeing: about half the time it may chase a close, smaller player;
 * otherwise it flees a larger actor within gap 1, seeks a smaller one within gap 7, or wanders.
 */
using UnityEngine;

public class NpcStragegySeekFlee : NpcStragegyBase
{
	public NpcStragegySeekFlee (NpcActorController controller) : base(controller)
	{
	}

	override public void Think ()
	{
		// The player check runs on about half of thinks, and a successful check returns before
		// both searches.
		if (Random.value > 0.5f) {
			var player = PlayerController.Instance.GetActor ();
			var actor = controller.GetActor ();
			if (player.Radius < actor.Radius 
				&& GameUtils.DistSqVector2 (player.transform.localPosition, actor.transform.localPosition) < 4) {
				controller.SetState (new AIStateSeek (controller, player));
				return;
			}
		}

		// Fleeing wins: the larger-actor search is tried first, and seeking happens only when it
		// finds nothing.
		Actor target = GetNearestLargeActor (1);
		if (target == null) {
			target = GetNearestSmallActor (7);
			if (target == null) {
				controller.SetState (new AIStateWander (controller, 0.3f));
			} else {
				controller.SetState (new AIStateSeek (controller, target));
			}
		} else {
			controller.SetState (new AIStateFlee (controller, target));
		}
	}

	override public void OnCollide (Actor act)
	{
		if (act.Radius > controller.GetActor ().Radius) {
			controller.SetState (new AIStateFlee (controller, act));
		}
	}
}
