/*
 * Shows one gemstone cell or one backpack stone. The cell overload of SetInfo stores the column
 * and cell info and renders the equipped, open-but-empty or locked state. The backpack overload
 * shows only a stone's name and attributes. Clicks act on this stored state. The main button
 * raises an EventManager event to put a backpack stone on or take an equipped one off. The
 * level-up button sends a request for the stored column and cell.
 */
using System;
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class EquipedStoneItem : MonoBehaviour
{
    public StoneBt sb;
    public UIButton button;
    public UILabel nameLabel;
    public GameObject equippedGroup;
    public UILabel tips;
    public UILabel tips_canEquip;
    public UILabel attrs;
    public UIButton btnLevelUp;

    //if isInBackpack this will show sb's infoEx
    private bool isInBackpack;
    //the inner cellInfo
    private GemstoneCellInfo gemstoneCellInfo;
    /// <summary>
    /// column and cacheCfg are set in SetInfo. cacheCfg holds the mosaic config for this column and
    /// cell and may be null.
    /// </summary>
    private int column;
    private GemstoneCellMosaicCfg cacheCfg;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(button).onClick = OnClickButton;
        if (null != btnLevelUp)
        {
            Pool.GetComponent<UIEventListener>(btnLevelUp).onClick = OnClickLevelUp;
        }
    }

    //宝石升级
    void OnClickLevelUp( GameObject go )
    {
        // Uses the column and cell from the last cell SetInfo, so gemstoneCellInfo must be set
        // before this click.
        LevelUpGemstoneReq msg = new LevelUpGemstoneReq();
        msg.column = ( short ) column;
        msg.cell = gemstoneCellInfo.cell;

        ProtocolManager.instance.SendMessage( CommandCode.LEVEL_UP_GEMSTONE_REQ, msg );
    }

	private void OnClickButton(GameObject go)
	{
		//go for put on
		if (isInBackpack)
		{
		    EventManager.instance.DispatchEvent(EventManager.instance, "PUTON_STONE", new object[] { sb.mInvGameItem.miteminfo.id, sb.mInvGameItem.mitemcfg.subtype });
		}
		//go for put off
		else
		{
			// The take-off event is raised only when the cell holds a stone (goods_id is not 0).
			if (gemstoneCellInfo.goods_id != 0)
			{
				EventManager.instance.DispatchEvent(EventManager.instance, "PUTOFF_STONE", new object[] { (Int16)gemstoneCellInfo.cell });
			}
		}
	}

	//the in gemstone panel used
	public void SetInfo(int column, GemstoneCellInfo cellInfo, int index, bool isInBackpack = false)
	{
        
        this.column = column;

		this.isInBackpack = isInBackpack;
		this.gemstoneCellInfo = cellInfo;
		cacheCfg = PlayerManager.instance.GetGenStoneCfg(column, gemstoneCellInfo.cell);
		// In backpack mode this overload only hides the level-up button; the labels and sb are
		// left unchanged.
		if (isInBackpack)
		{
            if (null != btnLevelUp)
            {
                btnLevelUp.gameObject.SetActive(false);
    
            }
        }
		else
		{
			if (cellInfo.goods_id != 0)
			{
				equippedGroup.SetActive(true);
				Goodscfg goodsCfg =  ItemManager.instance.GetGoodsCfg(cellInfo.goods_id);
				nameLabel.text = goodsCfg.goodsName;
                if(tips!=null)
				tips.text = string.Empty;
                if(tips_canEquip != null)
				tips_canEquip.gameObject.SetActive(false);
				SetAttrsString(goodsCfg);

		        // Level-up is offered only when every material is held in at least the required
		        // number. Holding 2 of a needed 3 hides it, and an empty material list never shows
		        // it.
		        bool canLevelUp = true;
			    for (int i = 0; i < goodsCfg.levelUpMaterials.Count; i++)
			    {
				    long goodsId = goodsCfg.levelUpMaterials[i].goodsId;
				    int itemCount = ItemManager.instance.SpecifyItemCount(goodsId);
				    if (itemCount < goodsCfg.levelUpMaterials[i].number)
				    {
					    canLevelUp = false;
					    break;
				    }
			    }
			    if (ItemManager.instance.GetGoodsCfg(cellInfo.goods_id).levelUpMaterials.Count == 0)
			    {
			        canLevelUp = false;
				}

                if( null != btnLevelUp )
                {
                    btnLevelUp.gameObject.SetActive( canLevelUp );
                }
			}
			else
			{
                if( null != btnLevelUp )
                {
                    btnLevelUp.gameObject.SetActive( false );
                }
                
				equippedGroup.SetActive(false);

				if (cellInfo.is_open != 0)
				{
				    if (null != tips)
				    {
				        tips.text = string.Empty;
				    }
				    if (null != tips_canEquip)
				    {
				        tips_canEquip.gameObject.SetActive(true);
				        if (null != cacheCfg)
				            tips_canEquip.text = cacheCfg.canEquipTip;
				    }
				}
				else
				{
					GemstoneColumnCfg columnCfg = PlayerManager.instance.GetGemstoneColumnCfg(column, cellInfo.cell);
					// Reads only the first open condition; columnCfg.open must have at least one entry.
					// A value of 30 gives "30级解锁".
					int[] unlockLevelArgs = { columnCfg.open[0].value };
				    if (null != tips)
				    {
				        tips.text = StringFormat("#1级解锁", unlockLevelArgs);
				    }
				    if (null != tips_canEquip)
				    {
				        tips_canEquip.gameObject.SetActive(false);
				    }
				}
			}

			// index selects the row of nCfgGemstoneCellMosaicTbl.data passed to sb, so it must lie
			// within that table.
			sb.SetInfoEx(cellInfo, PlayerManager.instance.nCfgGemstoneCellMosaicTbl.data[index], isInBackpack);
		}
	}

	//the backpack used when someone put on
	public void SetInfo(int column, long goodsid, bool isInBackpack = true)
	{
		this.column = column;
		// Does not set gemstoneCellInfo, which the take-off and level-up paths read.
		this.isInBackpack = isInBackpack;
		equippedGroup.SetActive(true);
		Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(goodsid);
		nameLabel.text = goodsCfg.goodsName;
        if (null != tips)
        {
            tips.text = string.Empty;
        }
		SetAttrsString(goodsCfg);
	}

	void SetAttrsString(Goodscfg goodscfg)
	{
		string tempString = string.Empty;
		// Flat bonuses come first, then percentage bonuses with a "%" suffix. Each entry reads
		// "name：value" plus three spaces, with the name taken from the OT text keyed "property_"
		// plus the type, so type 3 looks up "property_3".
		for (int i = 0; i < goodscfg.equipAttr.addProperty.Count; i++)
		{
			tempString += OTManager.instance.GetOT("property_" + goodscfg.equipAttr.addProperty[i].propertyType) + "：" + goodscfg.equipAttr.addProperty[i].propertyValue  +"   ";
		}
		for (int i = 0; i < goodscfg.equipAttr.percentageProperty.Count; i++)
		{
			tempString += OTManager.instance.GetOT("property_" + goodscfg.equipAttr.percentageProperty[i].propertyType) + "：" + goodscfg.equipAttr.percentageProperty[i].propertyValue + "%" + "   ";
		}
		attrs.text = tempString;
	}

	string StringFormat(string sourceStr, int[] args)
	{
		string outStr = sourceStr;
		// Replaces "#1", "#2" and so on with the args in order; for example, "#1/#2" with {5, 8}
		// gives "5/8".
		for (int i = 0; i < args.Length; i++)
		{
			int arg = args[i];
			string temp = "#" + (i + 1);
			outStr = outStr.Replace(temp, arg.ToString());
		}

		return outStr;
	}
}
