/*
 * One row of the manor application list. SetCfgData fills the map name from config, and SetData
 * stores the server's manor record and shows its owner. The apply button opens the bid panel for
 * that manor after a chain of guild checks.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Config;
using PureMVC.Interfaces;

public class ApplyAreaItem : MonoBehaviour
{
    public UILabel txtMapName;
    public UILabel txtOwnerName;
    public UIButton BtnApply;
    private GameObject addPricePanel;
    /// <summary>
    /// Set by SetData. OnClickApply does nothing while it is null, so a row that never got server
    /// data cannot be applied for.
    /// </summary>
    private ManorInfo manorInfo;
    public ClonePrefab nClone;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnApply).onClick = OnClickApply;
    }

    void OnClickApply(GameObject go)
    {
        if (ManagerTemplate<GuildManager>.instance.guildInfo == null)
        {
            TipsManager.ShowTip(2320);
        }
        if (manorInfo == null) return;
        // Only the guild leader may apply, and only while manorStageInfo.stage is 1. A guild whose
        // mGMIR already names a non-zero manor_id is refused.
        if (!ManagerTemplate<GuildManager>.instance.IsGuildLeader())
        {
            TipsManager.ShowOTTip("guild_limit_position");
            return;
        }
        if (ManagerTemplate<GuildManager>.instance.manorStageInfo.stage != 1)
        {
            TipsManager.ShowTip(2853);
            return;
        }
        if (ManagerTemplate<GuildManager>.instance.mGMIR != null && ManagerTemplate<GuildManager>.instance.mGMIR.manor_id != 0)
        {
            TipsManager.ShowTip(2310);
            return;
        }
        if (addPricePanel == null)
        {
            nClone.gameObject.SetActive(true);
        }
        else
        {
            nClone.gameObject.SetActive(true);
        }
        // The cloned bid panel receives the same ManorInfo that this row displays.
        nClone.instance.GetComponent<AddPricePanelView>().SetData(manorInfo);
    }

    public void SetData(ManorInfo info)
    {
        manorInfo = info;
        // An empty master guild name shows a fixed literal in colorStringA; otherwise the guild
        // name is shown in colorStringC.
        txtOwnerName.text = manorInfo.master.guildname == string.Empty ? ColorConst.colorStringA + "虚位以待" : ColorConst.colorStringC + manorInfo.master.guildname;
        // Level 0 adds no suffix; level 3 appends " <3级>".
        if (manorInfo.lv != 0)
        {
            txtOwnerName.text = txtOwnerName.text + " <" + manorInfo.lv + "级>";   
        }
    }

    public void SetCfgData(int id)
    {
        GuildAreaInfo cfg = ManagerTemplate<GuildManager>.instance.GetGuildAreaInfo(id);
        // cfg.sceneId links the area config to the scene whose name is shown, made bold by the
        // "[b]" tag.
        SceneTemplate info = ManagerTemplate<MapSceneManager>.instance.getMapInfo(cfg.sceneId);
        txtMapName.text = "[b]"+info.sceneName;
    }
}
