/*
 * Shows one fuwen row of a skill: icon, name with level (plus a suffix when it is loaded),
 * description with its values filled in, and what the next level needs. The owning view calls
 * Refresh with the server's FuwenInfo and the skill's level. Refresh looks up the current and next
 * configs, fills the labels, and stores the info and two check flags. The click handler reads
 * those flags later. A low skill level shows a tip, and missing goods open a material output
 * panel. Otherwise a level-up request goes out through the PureMVC facade.
 */
using UnityEngine;
using System;
using NetProtocol;
using PureMVC.Patterns;
using PrireLin.Managers;

public class FuwenInfoItem : MonoBehaviour {
    public UISprite fuwenIcon;
    public UILabel fuwenName;
    public UILabel fuwenLevel;
    public UILabel fuwenDesc;

    public UILabel needLevel;
    public UILabel needLevel_value;
    public UILabel cost;
    public GameObject costIcon;
    public UIButton btnFuwenLevelUp;

    /// <summary>
    /// Refresh sets both flags and the click handler reads them, so a click acts on the values from
    /// the most recent Refresh.
    /// </summary>
    bool isSkillLevelEnough;
    bool isCostGoodsEough;

    NetProtocol.FuwenInfo cachedFuwenInfo;

    /// <summary>
    /// Stays empty until Start runs, so a Refresh made before Start shows no suffix on a loaded
    /// fuwen.
    /// </summary>
    string fuwenName_Dressed = string.Empty;
	void Start () {
        fuwenName_Dressed = ColorConst.colorString06 + OTManager.instance.GetOT("Fuwen_Dressed_Name_Suffix");
        // Routes the button's clicks to OnClickFuwenLevelUp through its UIEventListener.
        Pool.GetComponent<UIEventListener>(btnFuwenLevelUp).onClick = OnClickFuwenLevelUp;
    }

    void OnClickFuwenLevelUp(GameObject go)
    {
        // The skill level is checked before the goods, so a row that fails both only shows the
        // level tip.
        if (!isSkillLevelEnough)
        {
            TipsManager.ShowOTTip("fuwen_levelUp_less_lv");
            
            return;
        }
        if (!isCostGoodsEough)
        {
            // The goods id is parsed from the cost icon's sprite name, which Refresh set from the
            // goods config's panelResId, so that name must be numeric.
            int id = Convert.ToInt32(costIcon.GetComponent<UISprite>().spriteName);
			CloseParam closeParam = new CloseParam ();
			// Carries the same prefab path that SkillMediator uses to find the skill panel.
			closeParam.name = "UI/Prefab/SkillNew/SkillPanel_new";
			TipsManager.ShowMaterialOutPutPanel (id,closeParam);
            return;
        }
        FuwenUpLevelReq body = new FuwenUpLevelReq();
        // The request carries only the fuwen id taken from the info cached by the last Refresh.
        body.id = cachedFuwenInfo.id;
        Facade.Instance.SendNotification(SkillCommand.NAME, body, SkillNotes.Fuwen_UP_LV);
        MusicManager.instance.fuwenLevelUpMusic();
    }
	
    public void Refresh(NetProtocol.FuwenInfo fuwenInfo,int skillLevel)
    {
        cachedFuwenInfo = fuwenInfo;
        costIcon.SetActive(true);
        // Becomes false when the fuwen is still at level 0, meaning not yet activated.
        bool isNotFrist = true;
        Config.FuwenCfg cfg;
        Config.FuwenCfg nextCfg;
        // At level 0, configs 1 and 2 are shown as current and next. At level 3, configs 3 and 4
        // are used.
        if (fuwenInfo.level == 0)
        {
            cfg = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(fuwenInfo.id, 1);
            nextCfg = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(fuwenInfo.id, 2);
            isNotFrist = false;


        }
        else
        {
            cfg = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(fuwenInfo.id, fuwenInfo.level);
            nextCfg = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(fuwenInfo.id, fuwenInfo.level + 1);
        }
        fuwenIcon.spriteName = cfg.icon.ToString();
        string cacheName = "";
        // Any nonzero load value adds the suffix built in Start.
        if (fuwenInfo.load != 0)
        {
            cacheName = cfg.name + "  Lv" + cfg.level + "  " + fuwenName_Dressed;
        }
        else
        {
            cacheName = cfg.name + "  Lv" + cfg.level;
        }
        fuwenName.text = cacheName;
        // Fills the #1, #2 … placeholders in the description with descValue in order.
        fuwenDesc.text = StringFormat(cfg.desc, cfg.descValue.ToArray());
        if (isNotFrist)
        {
            if (nextCfg != null)
            {
                // Only the first entry of levelUpGoodsCost is shown and checked.
                var goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(nextCfg.levelUpGoodsCost[0].goodsId);
                costIcon.GetComponent<UISprite>().spriteName = goodsCfg.panelResId;
                needLevel.text = "升级需求：";
                // The two branches differ only in the colour tag on the label and the flag they
                // set.
                if (skillLevel >= nextCfg.levelUpConditon.level)
                {
                    needLevel_value.text = "[6bcfff]技能等级" + nextCfg.levelUpConditon.level + "级";
                    isSkillLevelEnough = true;
                }
                else
                {
                    needLevel_value.text = "[ff4848]技能等级" + nextCfg.levelUpConditon.level + "级";
                    isSkillLevelEnough = false;

                }

                var costNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(nextCfg.levelUpGoodsCost[0].goodsId);
                var costName = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(nextCfg.levelUpGoodsCost[0].goodsId).name;
                // Compares the owned count of that goods with the amount the next level needs.
                if (costNum >= nextCfg.levelUpGoodsCost[0].num)
                {
                    cost.text = ": [6bcfff]" + nextCfg.levelUpGoodsCost[0].num;
                    isCostGoodsEough = true;
                } 
                else
                {
                    cost.text = ": [ff4848]" + nextCfg.levelUpGoodsCost[0].num;
                    isCostGoodsEough = false;
                }

            }
            else
            {
                // No next config means the fuwen is at its top level, so the cost label and icon
                // are cleared.
                needLevel.text = "符文已达到最大级";
                needLevel_value.text = "";
                cost.text = "";
                costIcon.SetActive(false);
            }
        }
        else
        {
            // A fuwen that is not yet activated shows its level-1 condition in the same tag used
            // for an unmet requirement, and the flag is cleared so the button is disabled.
            needLevel.text = "激活需求 ：";
            needLevel_value.text = "[ff4848]技能等级" + cfg.levelUpConditon.level + "级";
            isSkillLevelEnough = false;
            cost.text = "";
            costIcon.SetActive(false);
        }
        // A shortage of goods does not disable the button. Clicking it then opens the material
        // panel instead of sending a request.
        btnFuwenLevelUp.isEnabled = (isNotFrist && nextCfg != null && isSkillLevelEnough);

    }

    /// <summary>
    /// Replaces "#1" through "#n" with the matching args. For example, "Hit #1 for #2s" with [50,
    /// 3] becomes "Hit 50 for 3s". Placeholders with no matching arg are left as they are.
    /// </summary>
    string StringFormat(string sourceStr, int[] args)
    {
        string str1 = sourceStr;
        for (int i = 0; i < args.Length; i++)
        {
            var s = args[i];
            string tmpKey = "#" + (i + 1);

            str1 = str1.Replace(tmpKey, s.ToString());
        }
        return str1;
    }
}
