/*
 * An idle state: its inherited Update sets no new heading.
 */
using UnityEngine;

public class AIStateWait : AIStateBase
{
	public AIStateWait (NpcActorController controller) : base(controller)
	{
	}
}
