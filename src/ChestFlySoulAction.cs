/*
 * Stores a soul position and removes itself from the tick list on its first delayed update,
 * without further work.
 */
using PrireLin;
using UnityEngine;

public class ChestFlySoulAction : DelayTickOBJ
{
	public ChestFlySoulAction(Vector3 soulPos) : base(0.0f)
	{
		this.soulPosition = soulPos;
	}

	public override void DelayUpdate()
	{
		ZALMERIOBaseEngine.RemoveTickObject(this);
	}

	private GameObject FlyItem;
	private Vector3 soulPosition;
}
