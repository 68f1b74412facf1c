/*
 * Moves a picked item's object toward the hero each frame, accelerating as it goes, and destroys
 * the object when it arrives.
 */
using System;
using PrireLin;
using UnityEngine;

public class PickFlyBagAction : DelayTickOBJ
{
	public PickFlyBagAction(long itemid, Vector3 trans, float time) : base(time)
	{
		this.pickItemID = itemid;
		this.pickItemTramsform = trans;
	}

	/// <summary>
	/// This constructor sets FlyItem from the item, and DelayUpdate moves FlyItem.
	/// </summary>
	public PickFlyBagAction(PickableItem item, float time) : base(time)
	{
		this.pkItem = item;
		this.FlyItem = this.pkItem.gameObject;
		this.speed = 0.1f;
	}

	public override void DelayUpdate()
	{
        FlyItem.transform.position = Vector3.MoveTowards(FlyItem.transform.position, PlayerManager.heroVO.transform.position, speed * Time.deltaTime);
		// Speed starts at 0.1 and grows by 10 units per second each second. For example, after 1
		// second it is about 10.1 units per second.
		this.speed += Time.deltaTime * 10f;
		// Arrival means within 0.1 units of the hero, after which the object is destroyed and the
		// action stops.
		if (Vector3.Distance(this.FlyItem.transform.position, PlayerManager.heroVO.transform.position) < 0.1f)
		{
			UnityEngine.Object.Destroy(this.FlyItem);
			ZALMERIOBaseEngine.RemoveTickObject(this);
		}
	}

	private PickableItem pkItem;

	private GameObject FlyItem;

	private long pickItemID;

	private Vector3 pickItemTramsform;

	private float speed = 0.1f;
}
