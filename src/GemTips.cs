/*
 * Shows a gem's detail tooltip with its action buttons and suit section. ShowTips takes a tip
 * object from the pool, stores the item and fills the shared content, then positions it. The
 * overrides wire the buttons, build the button list from the gem's lock state and usability, and
 * lay out the suit labels below the use-condition text. They also grow the background and its
 * collider to fit. Each action sends a notification or calls ItemManager, then clears the tip.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Config;

public class GemTips : Tips
{
	private InvGameItem mitem;
	
	public UIButton btnEquip;
	public UIButton btnLock;
	public UIButton btnUnLock;
	public UIButton btnShow;

	public UILabel	txtSuitTitle;
	public UILabel	txtSuitGems;
	public UILabel	txtSuitPropertyTitle;
	public UILabel	txtSuitProperty;

	public GameObject ButtonGroup;
	
	/// <param name="id">itemid</param>
	public static GemTips ShowTips(long id,Transform place)
	{
		InvGameItem item = new InvGameItem(id,0,0);
		
		return ShowTips(item,place);
	}
	
	public static GemTips ShowTips(InvGameItem item, Transform place)
	{
		GameObject tipsObj = Pool.Get("UI/Prefab/Gem/GemTip", place);
		GemTips gemtips = tipsObj.GetComponent<GemTips>();
		gemtips.mitem = item;
		TipsContent content = FormatTipsContent(item, -1, false, null);
		gemtips.ShowTipsContent(content, null);
		// Positioning runs after the content is shown so the background height is final. For
		// example, a background 300 high places the tip at y 150.
		tipsObj.transform.localPosition = new Vector3(0, gemtips.background.height / 2);
        
		return gemtips;
	}

	protected override void _OnShowTips()
	{
		Pool.GetComponent<UIEventListener>(btnEquip).onClick = OnClickbtnEquip;
		Pool.GetComponent<UIEventListener>(btnLock).onClick = OnClickbtnLock;
		Pool.GetComponent<UIEventListener>(btnUnLock).onClick = OnClickbtnUnLock;
		Pool.GetComponent<UIEventListener>(btnShow).onClick = OnClickbtnShow;
	}


	void OnClickbtnShow(GameObject go)
	{
		ChatShowGoods goods = new ChatShowGoods();
		goods.goodId = mitem.miteminfo.id;
		goods.goodcfgId = mitem.miteminfo.goods_id;
		goods.goodName = mitem.itemcfg.name;
		goods.showName = mitem.itemcfg.goodsName;
		goods.isbind = mitem.miteminfo.bind;
		Facade.Instance.SendNotification("CHAT_SHOW_GOODS",goods);
		
		
		ClearTips();

	}
	
	 protected override void  _OnRemoveTips ()
	{

		Facade.Instance.SendNotification("GEM_TIPS_DISPOSE");

	}
	
	void OnClickbtnLock(GameObject go)
	{
		GoodsStoneLockOperationReq msg = new GoodsStoneLockOperationReq();
		
		msg.id = mitem.miteminfo.id;

		// The request carries only the gem id. It goes to GemCommand with the type
		// "GEM_LOCK_STATUS_CHANGE", which calls GemProxy.ReqtoLockGem.
		Facade.Instance.SendNotification(GemCommand.NAME,msg,"GEM_LOCK_STATUS_CHANGE");
		
		ClearTips();
	}

	void OnClickbtnUnLock(GameObject go)
	{
		GoodsStoneLockOperationReq msg = new GoodsStoneLockOperationReq();
		
		msg.id = mitem.miteminfo.id;
		
		// Sends the same request as OnClickbtnLock, holding only the gem id.
		Facade.Instance.SendNotification(GemCommand.NAME,msg,"GEM_LOCK_STATUS_CHANGE");
		
		ClearTips();
	}
	
	void OnClickbtnEquip(GameObject go)
	{
		ItemManager.EquipItem(mitem);
		ClearTips();
		
		
	}

	protected override void _SetTipsStyle()
	{
		SetTipsStyle();
		
	}

    void ClickNewButtonEx(GameObject go)
    {
        // The cases use the same keys that SetTipsStyle passes to AddBtLis. Keys with no case
        // here, such as "cj" and "", do nothing.
        switch (go.name)
        {
            case "sd":
                OnClickbtnLock(null);
                break;
            case "qxsd":
                OnClickbtnUnLock(null);
                break;
            case "zb":
                OnClickbtnEquip(null);
                MusicManager.instance.playerEquipMusic();
                break;
            case "zs":
                OnClickbtnShow(null);
                break;
        }

    }

    public void SetTipsStyle()
    {
        nTempBtEvent = ClickNewButtonEx;
        AddBtLis("", "", true);
        // Exactly one of the two lock buttons gets true as its third argument. A lock_status of 0
        // gives it to "sd", and any other value gives it to "qxsd".
        if (mitem.miteminfo.lock_status == 0)
        {
            AddBtLis("锁 定", "sd", true);
            AddBtLis("取消锁定", "qxsd", false);
        }
        else
        {
            AddBtLis("锁 定", "sd", false);
            AddBtLis("取消锁定", "qxsd", true);
        }

        // The "zb" button gets true only when the item is usable and its subtype is not
        // GOODS_SUBTYPE_STONE_EXP.
        if (ManagerTemplate<ItemManager>.instance.CanUse(mitem.itemcfg) == false)
        {
            AddBtLis("装 备", "zb", false);
        }
        else
        {

            if (mitem.itemcfg.subtype != ConfigGroup.GOODS_SUBTYPE_STONE_EXP/*GameConst.ITEM_SUBTYPE_GEM*/)
            {
                AddBtLis("装 备", "zb", true);
            }
            else
            {
                AddBtLis("装 备", "zb", false);
            }
        }

        AddBtLis("展  示", "zs", true);
        AddBtLis("", "cj", true);
    }

	protected override void _SetTipsContent()
	{
		if(mitem != null)
		{			
			// Items of the GOODS_SUBTYPE_STONE_EXP subtype get no suit section, so their four suit
			// labels are emptied instead.
			if(mitem.itemcfg.subtype != ConfigGroup.GOODS_SUBTYPE_STONE_EXP/*GameConst.ITEM_SUBTYPE_GEM*/)
			{

				CfgStoneSuit stonesuitcfg = ManagerTemplate<ItemManager>.instance.GetStoneSuitCfg(mitem.itemcfg.suitId);
				UpdateSuitInfo(stonesuitcfg);
			}
			else
			{
				txtSuitProperty.text = "";
				txtSuitTitle.text = "";
				txtSuitGems.text = "";
				
				txtSuitPropertyTitle.text = "";
			}

			Vector3 txtTipsUseCond_height = txtTipsUseCond.printedSize;
			// The shift is relative, so each call moves the strengthen label a further 25 units
			// down from where it currently is.
			txtTipsStrengthenProperty.transform.localPosition += new Vector3(0,-25,0);
			// Places the suit title below the use-condition label. The offset is that label's
			// printed height plus the strengthen label's distance from y 0, minus 110.
			txtSuitTitle.transform.localPosition = txtTipsUseCond.transform.localPosition - new Vector3(0,txtTipsUseCond_height.y+Mathf.Abs(txtTipsStrengthenProperty.transform.localPosition.y)-110,0);
			
			txtSuitGems.transform.localPosition =  txtSuitTitle.transform.localPosition - new Vector3(-40,0+25,0);
			
			Vector3 txtSuitTitle_height = txtSuitGems.printedSize;
			// The property title sits below the suit title by the suit gem list's printed height
			// plus 15, so a longer list pushes it further down.
			txtSuitPropertyTitle.transform.localPosition = txtSuitTitle.transform.localPosition - new Vector3(0,txtSuitTitle_height.y+15,0);
			
			txtSuitProperty.transform.localPosition = txtSuitPropertyTitle.transform.localPosition - new Vector3(-40,0+25,0);

			
			if(background != null)
			{
				if(mitem.itemcfg.subtype !=  ConfigGroup.GOODS_SUBTYPE_STONE_EXP)
				{
					Vector3 printhight = txtSuitTitle.printedSize + txtSuitGems.printedSize + txtSuitPropertyTitle.printedSize + txtSuitProperty.printedSize + txtTipsStrengthenProperty.printedSize;
					// The background grows by the total printed height of the five labels minus
					// 30. For example, 200 units of text adds 170.
					background.height += Mathf.RoundToInt(printhight.y) - 30;
				}
				backgroundCollider.size = new Vector3(background.width,background.height,3);
				// The collider matches the background and is centered half its height below the
				// origin, so it covers y 0 down to -height.
				backgroundCollider.center = new Vector3(0,-background.height/2,0);
			}
		}
	}
	
	void UpdateSuitInfo(CfgStoneSuit stonesuitcfg)
	{
		if(stonesuitcfg != null)
		{
			
			string suitgem = "";
			// suitequipnum counts suit members found in GemEquiplist by config id. suitgemnum
			// counts every member, and each member adds one line.
			int suitequipnum = 0;
			int suitgemnum = 0;
			foreach(var suitid in stonesuitcfg.suitEquipList)
			{
				InvGameItem itempro = new InvGameItem(suitid,0,0);
				int ismounted = ManagerTemplate<ItemManager>.instance.GemEquiplist.FindIndex(delegate(InvGameItem e){
					return e.itemcfg.id == suitid;});
				
				if(ismounted !=  -1)
				{
					suitequipnum++;
					suitgem = suitgem+"[ffff00]"+itempro.itemcfg.name+"[-]";
				}
				else
				{
					suitgem = suitgem+"[808080]"+itempro.itemcfg.name+"[-]";
				}
				
				suitgem+='\n';
				suitgemnum++;
			}
			txtSuitGems.text = suitgem;
			// For a four-member suit with two members mounted, the title text receives the
			// arguments "2" and "4".
			txtSuitTitle.text = "[ffff00]"+PrireLin.Managers.OTManager.instance.GetOT("GEM_SUIT_TITLE",suitequipnum.ToString(),suitgemnum.ToString());
			
			string suitproattr = "";
			foreach( Config.SuiltShowAttr suitattr in stonesuitcfg.clientSuitProperty)
			{
				// A tier is drawn in [d801ff] once the mounted count reaches its showNum, and
				// otherwise in [808080]. With two mounted, a tier with showNum 2 is highlighted
				// and a tier with showNum 4 is not.
				if(suitequipnum >= suitattr.showNum)
				{
					suitproattr = suitproattr+"[d801ff]";
				}
				else
				{
					suitproattr = suitproattr+"[808080]";
				}
				suitproattr = suitproattr+PrireLin.Managers.OTManager.instance.GetOT("GEM_SUIT_NUM",suitattr.showNum.ToString());
				
				foreach(string str in suitattr.showProperty)
				{
					string[] property = str.Split('#');
					// Each property string is split on '#'. It is shown only when its first field
					// is "0" or the player's career, and then its second field is appended.
					if(property[0] == 0.ToString() || property[0] == PlayerManager.me.career.ToString())
					{
						suitproattr = suitproattr+property[1];
					}
				}
				
				suitproattr+='\n';
			}

			txtSuitProperty.text = suitproattr;

		}
	}
	
}
