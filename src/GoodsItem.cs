/*
 * One row of the guild-tree item culture list. SetInfo fills the name, the fruit icon and the
 * player's held count for one cost item, and the use button sends a culture request that pays with
 * that item. Before sending, IsCanUse checks the remaining item cultures, the held count and the
 * fruit cap for the tree's current level, all read from GuildManager. A successful click also adds
 * a world-space start point to GuildManager's shared fruitSeedLocalPositions list.
 */
using PrireLin.Managers;
using UnityEngine;
using NetProtocol;

public class GoodsItem : MonoBehaviour {

	public UILabel txtGoodsName;
	public UILabel txtGoodsNum;
	public UIButton btnUse;
	public UISprite goodsIcon;
	public GameObject effect;

	public Transform flyingEffectStartPosition;

	/// <summary>
	/// Set by SetInfo and read on click, so SetInfo must run before the button is used.
	/// </summary>
	Config.GuildTreeLevelCfg info;

	/// <summary>
	/// Held amount of the cost item, read once in SetInfo; a click does not refresh it.
	/// </summary>
	int count = 0;

	void Start()
	{
		Pool.GetComponent<UIEventListener>(btnUse).onClick = OnClickBtnUse;
	}

	void OnEnable()
	{
		effect.SetActive(false);
	}

	void OnClickBtnUse(GameObject go)
	{
		if (IsCanUse())
		{
			NetProtocol.GuildTreeCultureReq req = new NetProtocol.GuildTreeCultureReq ();
			req.type = (byte)info.costType;
			req.cost_id = info.costId;
			effect.SetActive (true);
			// Converts the marker's local position through this item's transform to world space,
			// and queues it before the request goes out.
			ManagerTemplate<GuildManager>.instance.fruitSeedLocalPositions.Add(transform.TransformPoint(flyingEffectStartPosition.transform.localPosition));
			ProtocolManager.instance.SendMessage(CommandCode.GUILD_TREE_CULTURE_REQ, req);
		}
		// Plays on every click, including when IsCanUse refuses.
		MusicManager.instance.unionTreeSeed ();
	}

	bool IsCanUse()
	{
		NetProtocol.GuildTreeInfoResp info = ManagerTemplate<GuildManager>.instance.guildTreeInfo;
		if (info.info.goods_surplus_times <= 0)
		{
			TipsManager.ShowTip(5012);
			return false;
		}
		if (count <= 0)
		{
			TipsManager.ShowTip(5006);
			return false;
		}
		var cfg = ManagerTemplate<GuildManager>.instance._GuildTreeTbl.data.Find(e => e.level == info.info.level && e.costType == this.info.costType && e.costId == this.info.costId);
		var fruitNumCfg = ManagerTemplate<GuildManager>.instance._GuildTreeFruitNumMaxTbl.data.Find(e => e.lv == info.info.level);
		if (cfg != null && fruitNumCfg != null)
		{
			// The cap counts the fruits this culture yields, the fruits it consumes and the fruits
			// already on the tree. For example, a yield of 2, needs of 1+1 and 5 present total 9,
			// which is allowed if the level maximum is at least 9.
			if (cfg.fruitNum + NeedFruitNum(cfg) + info.info.fruits.Length <= fruitNumCfg.num)
			{
				return true;
			}
			else
			{
				TipsManager.ShowTip("果实数量已经达到最大值！");
				return false;
			}
		}
		// Also refuses, without a tip, when either config row is missing.
		return false;
	}

	int NeedFruitNum(Config.GuildTreeCfg cfg)
	{
		int sum = 0;
		for (int i = 0; i < cfg.needFruits.Count; i++)
		{
			sum += cfg.needFruits[i].num;
		}
		return sum;
	}

	public void SetInfo(Config.GuildTreeLevelCfg info){
		this.info = info;
		txtGoodsName.text = ManagerTemplate<ItemManager>.instance.GetGoodsCfg (info.costId).goodsName;
		var cfg = ManagerTemplate<GuildManager>.instance._GuildTreeTbl.data.Find(e => e.level == info.level && e.costId == info.costId);
		if (cfg != null)
		{
			var fruitCfg = ManagerTemplate<GuildManager>.instance._GuildTreeFruitTbl.data.Find(e => e.id == cfg.showFruits);
			goodsIcon.spriteName = fruitCfg.res;
		}

		count = ManagerTemplate<ItemManager>.instance.SpecifyItemCount (info.costId);
		txtGoodsNum.text = "剩余：" + count.ToString () + "个";
	}
}
