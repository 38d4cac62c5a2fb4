/*
 * Always wanders: each Think starts a fresh wander state with centre factor 0.3.
 */
using UnityEngine;

public class NpcStragegyWander : NpcStragegyBase
{
	public NpcStragegyWander (NpcActorController controller) : base(controller)
	{
	}

	override public void Think ()
	{
		controller.SetState (new AIStateWander (controller, 0.3f));
	}
}
