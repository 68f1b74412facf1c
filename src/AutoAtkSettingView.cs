/*
 * Settings view for automatic combat. Start loads the HP threshold, the HP-protect toggle and the
 * party auto-accept flag, then builds one toggle per configured auto-attack skill from a template.
 * OnEnable picks the first configured HP item the player meets the level for and holds, and shows
 * it in ItemHP. OnDisable writes every value back. The HP button opens the item picker with type
 * "HP", and setItem accepts the picked item only while curType is "HP".
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using System.Collections.Generic;

public class AutoAtkSettingView : MonoBehaviour {

    #region UI component

    public UISlider LimitHPSlider;//战斗时生命值
    public UIToggle HPProtectTog;//是否开启并且保护HP
    public UIToggle AccepetPartyToggle;//是否自动接受组队
    public UIToggle TogSkillTemplate;//技能toggle模板
    public UITable SkillTogsTable;//技能列表
    public UIButton BtnUseHP;

    private List<InvGameItem> itemList = new List<InvGameItem>();

    #endregion

    #region Life cycle

    void Start() {
        LimitHPSlider.value = SettingManager.instance.autoAtkData.LimitHPValue;
        HPProtectTog.value = SettingManager.instance.autoAtkData.IsHPProtected == 1 ? true : false;
        // Shown as on only when both stored party keys are 1. OnSaveSetting writes the same toggle
        // value to both keys.
        AccepetPartyToggle.value = PlayerPrefs.GetInt("SET_PARTY_AUTOACCEPTINVITE") == 1 && PlayerPrefs.GetInt("SET_PARTY_AUTOACCEPTAPPLY") == 1;

        Pool.GetComponent<UIEventListener>(BtnUseHP).onClick = OnClickHPSelect;
        Pool.GetComponent<UIEventListener>(HPProtectTog).onClick = OnHPProtectToggleChange;
        // Called with null so the button and slider start enabled or disabled to match the loaded
        // toggle value.
        OnHPProtectToggleChange(null);

        InitAutoSkillView();
    }

    void InitAutoSkillView() {
        Config.AutoAtkSkillCfg cfg = ManagerTemplate<PlayerManager>.instance.GetMyAutoATKSkillCfg();
        List<int> list = cfg.skills;
        foreach (var item in list) {
            // Each skill id gets a clone of the template, named by the id so OnClickToggle can
            // read the id back from go.name.
            GameObject go = NGUITools.AddChild(SkillTogsTable.gameObject, TogSkillTemplate.gameObject);
            go.name = item.ToString();
            go.GetComponentInChildren<UILabel>().text = ManagerTemplate<SkillManager>.instance.GetSkillCfg(item).name;
            go.GetComponent<UIToggle>().value = ManagerTemplate<PlayerManager>.instance.IsSetAsAutoATKSkill(item.ToString());
            Pool.GetComponent<UIEventListener>(go.GetComponent<UIButton>()).onClick = OnClickToggle;
        }
        // The template is hidden after cloning so it does not appear as an extra entry, then the
        // table lays out the clones.
        TogSkillTemplate.gameObject.SetActive(false);
        SkillTogsTable.Reposition();
    }

    void OnClickToggle(GameObject go) {
        // A checked toggle stores "1" and an unchecked one stores an empty string for the skill
        // id.
        ManagerTemplate<PlayerManager>.instance.SetAsAutoATKSkill(go.name, go.GetComponent<UIToggle>().value == true ? "1" : string.Empty);
    }

    public SettingItemView ItemHP;
    void OnEnable() {
        
        // The configured HP item ids are taken from the first row of the constant table, and their
        // order sets the search priority.
        List<int> iemConfigs = new List<int>(ConfigDataManage.getInstance().DataConstantTbl.data[0].autoUseHpIds);

        for (int i = 0; i < iemConfigs.Count; i++) {

            var itemCfg=ManagerTemplate<ItemManager>.instance.GetGoodsCfg(iemConfigs[i]);
            if (itemCfg == null) continue;
            // Skips items whose level or inner level requirement is above the player's. For
            // example, with ids [a, b], where a needs a higher level and the player holds b, the
            // loop shows the first held b.
            if (PlayerManager.me.lv < itemCfg.level || PlayerManager.me.inner_lv < itemCfg.innerLevel) continue;
            // itemList is replaced on each eligible id, and the loop stops at the first id the
            // player actually holds.
            this.itemList = ManagerTemplate<ItemManager>.instance.SpecifyItem(itemCfg.id);
            if (this.itemList != null && this.itemList.Count > 0)
                break;
        }

        if (this.itemList != null && this.itemList.Count > 0) {
            ItemHP.SetData(this.itemList[0]);
        } else {
            ItemHP.SetData(null);
        }
    }

    /// <summary>
    /// Records which picker was opened so setItem knows where the chosen item goes.
    /// </summary>
    void OnClickHPSelect(GameObject go) {
        curType = "HP";
        Facade.Instance.SendNotification("SHOW_SELECT_PANEL", curType);
    }

    void OnDisable() {
        // Hiding the view saves the settings, so no separate save button is needed.
        OnSaveSetting(null);
    }

    void OnSaveSetting(GameObject go) {
        SettingManager.instance.autoAtkData.IsHPProtected = HPProtectTog.value == true ? 1 : 0;
        SettingManager.instance.autoAtkData.LimitHPValue = this.LimitHPSlider.value;
        PlayerPrefs.SetInt("SET_PARTY_AUTOACCEPTINVITE", AccepetPartyToggle.value == true ? 1 : 0);
        PlayerPrefs.SetInt("SET_PARTY_AUTOACCEPTAPPLY", AccepetPartyToggle.value == true ? 1 : 0);
        SettingManager.instance.autoAtkData.HPItemID = ItemHP.ItemID;

        // The same empty-type notification that the item panel's close button sends.
        Facade.Instance.SendNotification("SHOW_SELECT_PANEL", string.Empty);

    }

    #endregion

    #region Event handle

    /// <summary>
    /// The item button and the threshold slider can only be used while HP protection is on.
    /// </summary>
    void OnHPProtectToggleChange(GameObject go) {
        BtnUseHP.enabled = HPProtectTog.value;
        LimitHPSlider.enabled = HPProtectTog.value;
    }

    public void OnClose() {
        Pool.Recycle(gameObject, false);
    }

    /// <summary>
    /// Writes the threshold live as the slider moves. OnSaveSetting writes it again on disable.
    /// </summary>
    public void OnHPLimitChange() {
        SettingManager.instance.autoAtkData.LimitHPValue = LimitHPSlider.value;
    }
    #endregion
    /// <summary>
    /// Empty until the HP button is clicked, so setItem ignores items picked before that.
    /// </summary>
    string curType = string.Empty;

    public void setItem(InvGameItem item) {

        if (curType == "HP") {
            BtnUseHP.GetComponent<SettingItemView>().SetData(item);
        }
    }

}
