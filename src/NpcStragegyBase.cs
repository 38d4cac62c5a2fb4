/*
 * Base for NPC strategies, which Think to choose a state for their controller and may react to
 * collisions. Its two searches scan the ActorManager list and return the nearest actor strictly
 * larger or smaller than this NPC whose edge-to-edge gap is below the given range, counting the
 * player as 2 units nearer.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class NpcStragegyBase
{
	protected NpcActorController controller;

	public NpcStragegyBase (NpcActorController controller)
	{
		this.controller = controller;
	}

	abstract public void Think ();

	protected Actor GetNearestLargeActor (float range)
	{
		Actor curActor = controller.GetActor ();
		float radius = curActor.Radius;
		Vector2 center = GameUtils.ConvertToV2 (curActor.transform.localPosition);
		LinkedList<Actor> actors = ActorManager.Instance.GetActors ();
		// Starting from range makes it an exclusive cap; null is returned when no candidate is
		// closer.
		float minDist = range;
		Actor nearest = null;

		Actor player = PlayerController.Instance.GetActor ();
		for (LinkedListNode<Actor> node = actors.First; node != null; node = node.Next) {
			if (node.Value == curActor)
				continue;
			var target = node.Value;
			// Equal radii fail both searches, so same-size actors are never chosen.
			if (target.Radius > radius) {
				Vector2 targetCenter = GameUtils.ConvertToV2 (target.transform.localPosition);
				float dist = Vector2.Distance (targetCenter, center);
				// Gap between circle edges, negative when they overlap: centres 5 apart with radii
				// 1 and 2 give 2.
				dist -= target.Radius + radius;

				// The player bonus favours it: a player at gap 2.5 scores 0.5 and beats another
				// actor at gap 1.
				if (player == target)
					dist -= 2;
				if (dist < minDist) {
					minDist = dist;
					nearest = target;
				}
			}
		}
		return nearest;
	}

	protected Actor GetNearestSmallActor (float range)
	{
		Actor curActor = controller.GetActor ();
		float radius = curActor.Radius;
		Vector2 center = GameUtils.ConvertToV2 (curActor.transform.localPosition);
		LinkedList<Actor> actors = ActorManager.Instance.GetActors ();
		float minDist = range;
		Actor nearest = null;

		Actor player = PlayerController.Instance.GetActor ();
		for (LinkedListNode<Actor> node = actors.First; node != null; node = node.Next) {
			if (node.Value == curActor)
				continue;
			var target = node.Value;
			// Same search as GetNearestLargeActor, but only strictly smaller actors qualify.
			if (target.Radius < radius) {
				Vector2 targetCenter = GameUtils.ConvertToV2 (target.transform.localPosition);
				float dist = Vector2.Distance (targetCenter, center);
				dist -= target.Radius + radius;

				if (player == target)
					dist -= 2;
				if (dist < minDist) {
					minDist = dist;
					nearest = target;
				}
			}
		}
		return nearest;
	}

	virtual public void OnCollide (Actor act)
	{
	}
}
