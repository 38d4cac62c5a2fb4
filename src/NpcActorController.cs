/*
 * Drives an NPC by pairing a strategy, which picks a state when it thinks and on trigger contacts,
 * with that state, which sets the actor's TargetDir every frame. Thinking happens at random
 * intervals scaled by the actor's radius. TargetToPos and TargetToDir push an outward heading back
 * from map edges; TargetToLocalDir does not.
 */
using UnityEngine;

public class NpcActorController : ActorController
{
	protected float nextThinkTime;
	protected AIStateBase curAIState;
	protected NpcStragegyBase curStragegy;

	public NpcActorController ()
	{
	}

	public void TargetToPos (Vector2 pos)
	{
		Vector3 actorPos = transform.localPosition;
		// The raw offset is not normalized, so its length grows with distance unless the edge
		// check rewrites it.
		GetActor ().TargetDir = pos - new Vector2 (actorPos.x, actorPos.y);
		AdjustDirOnEdge ();
	}

	public void TargetToDir (Vector2 dir)
	{
		GetActor ().TargetDir = dir;
		AdjustDirOnEdge ();
	}

	public void TargetToLocalDir (Vector2 localDir)
	{
		Vector2 actorDir = GetActor ().MoveDir;
		Vector2 actorLeft = new Vector2 (-actorDir.y, actorDir.x);
		localDir.Normalize ();
		// Rotates localDir into the actor's frame: x runs along MoveDir and y along its left
		// perpendicular (-y, x).
		GetActor ().TargetDir = actorDir * localDir.x + actorLeft * localDir.y;
	}

	override protected void Update ()
	{
		base.Update ();
		if (curAIState != null) {
			// States run before thinking, so a state set by Think first updates on the next frame.
			curAIState.Update (Time.smoothDeltaTime);
		}

		var actor = GetActor ();
		if (Time.time > nextThinkTime) {
			Think ();
			// Larger actors think less often: radius 0.5 gives a delay of 0.5 to 2 seconds.
			nextThinkTime = Time.time + actor.Radius * Random.Range (1.0f, 4.0f);
		}
	}

	void AdjustDirOnEdge ()
	{
		Actor actor = GetActor ();
		var pos = transform.localPosition;
		GameMap map = GameMap.Instance;
		Rect mapRect = map.WorldRect;
		bool adjust = false;
		Vector2 targetDir = actor.TargetDir;
		// Within radius plus 0.1 of an edge, an outward component becomes unit size pointing
		// inward; for example TargetDir (3,4) at the right edge becomes (-1,4), then is
		// normalized.
		if (targetDir.x > 0 && (mapRect.xMax - actor.Radius - 0.1f) < pos.x) {
			targetDir.x = -1;
			adjust = true;
		}
		if (targetDir.x < 0 && (mapRect.xMin + actor.Radius + 0.1f) > pos.x) {
			targetDir.x = 1;
			adjust = true;
		}
		if (targetDir.y > 0 && (mapRect.yMax - actor.Radius - 0.1f) < pos.y) {
			targetDir.y = -1;
			adjust = true;
		}
		if (targetDir.y < 0 && (mapRect.yMin + actor.Radius + 0.1f) > pos.y) {
			targetDir.y = 1;
			adjust = true;
		}
		if (adjust) {
			targetDir.Normalize ();
			actor.TargetDir = targetDir;
		}
	}

	public void Think ()
	{
		if (curStragegy != null) {
			curStragegy.Think ();
		}
	}

	public void SetState (AIStateBase state)
	{
		curAIState = state;
	}

	public void SetStragegy (NpcStragegyBase stragegy)
	{
		curStragegy = stragegy;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		Actor act = other.GetComponent<Actor> ();
		if (act != null && curStragegy != null) {
			curStragegy.OnCollide (act);
		}
	}
}
