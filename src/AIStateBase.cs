/*
 * Base NPC state holding its controller; Update does nothing unless overridden.
 */
using UnityEngine;

public abstract class AIStateBase
{
	protected NpcActorController controller;

	public AIStateBase (NpcActorController controller)
	{
		this.controller = controller;
	}

	public virtual void Update (float dt)
	{
	}
}
