/*
 * Displays one team boss map entry from a TeamBossCfg. It shows the background texture, the name,
 * the level requirement coloured by whether the player meets it and the completion count. It also
 * shows reward icons, limited to the player's career or to items usable by any career. ClickMyBT
 * passes this entry to nClickEvent when a handler is set. The item slots are created once and
 * grown by cloning the first slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using System;

public class DungeonTeamMap : MonoBehaviour
{
    public UITexture nBackTex;
    public UILabel nMapName;
    public UILabel nDecLabLv;
    public UILabel nDecLabTimes;
    public GameObject nTempItemPos;

    List<CommonItemSlot> mSlot = new List<CommonItemSlot>();

    public Action<DungeonTeamMap> nClickEvent;

    public void ClickMyBT()
    {
        if (nClickEvent != null)
            nClickEvent(this);
    }

    /// <summary>
    /// Holds the config from the last SetInfo call, so click handlers can read which map was
    /// chosen.
    /// </summary>
    public TeamBossCfg mTeamBossCfg;

    public void SetInfo(TeamBossCfg tbc)
    {
        string resPath = "UI/Texture/DramaDungeon/" + tbc.icon;
        Texture tex = Resources.Load(resPath) as Texture;
        nBackTex.mainTexture = tex;

        int curNum = ManagerTemplate<DungeonsManager>.instance.getTeamMapTime(tbc.id);
        mTeamBossCfg = tbc;
        nMapName.text = tbc.name;
        // Green when the player's level meets minLevel and red otherwise. For example, level 30
        // against a minLevel of 40 is red.
        string yanse = (PlayerManager.me.lv >= tbc.minLevel) ? "[1FE14D]" : "[ff4848]";
        nDecLabLv.text = "需要等级: " + yanse + tbc.minLevel.ToString() + "级[-]";
        string lv = "";
        // The count turns green only when it equals tbc.times exactly.
        if (curNum == tbc.times)
        {
            lv = "[1FE14D]";
        }
        nDecLabTimes.text = "完成次数: " + lv+ curNum.ToString() + "/" + tbc.times.ToString();

        // The first slot is scaled to 0.6 and its tips to 1.8, so tips end up at about 1.08 of
        // normal size.
        if (mSlot.Count == 0)
        {
            mSlot.Add(ManagerTemplate<UIManager>.instance.createItemSlot(nTempItemPos, UIManager.ObjectType.OT_ITEM));
            mSlot[0].gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            mSlot[0].tipsPlace.transform.localScale = new Vector3(1.8f, 1.8f, 1);
        }
        // Further slots are cloned from the first one with 55 units of spacing between them.
        ManagerTemplate<UIManager>.instance.getCloneList<CommonItemSlot>(mSlot[0], mSlot[0].gameObject, new Vector3(55, 0, 0), 5, 1, mSlot);

        List<int> equipList = new List<int>();
        for (int i = 0; i < tbc.goodsShow.Count; i++)
        {
            Goodscfg gc = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(tbc.goodsShow[i]);
            if (gc.career == PlayerManager.me.career || gc.career == ConfigGroup.CAREER_UNLIMITED)
            {
                equipList.Add(tbc.goodsShow[i]);
            }
        }

        // Filtered goods fill slots in order, and slots past the end of the list are hidden.
        for (int i = 0; i < mSlot.Count; i++)
        {
            if (i < equipList.Count)
            {
                mSlot[i].gameObject.SetActive(true);
                mSlot[i].UpdateCommonItemSlot(equipList[i],1,true,false,CommonItemSlot.ShowLevelType.strength);
            }
            else
            {
                mSlot[i].gameObject.SetActive(false);
            }
        }
    }
}
