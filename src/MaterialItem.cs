/*
 * Shows one entry in a list of places where a material can be obtained, and sends the player there
 * when its button is clicked. SetData unpacks a KeyValuePair of MaterialItemData and CloseParam
 * and passes both to SetInfo. SetInfo stores them and fills the icon, description and button
 * visibility from either the panel route or the monster position, depending on the item type.
 * OnClickGoto reads the same stored data. Panel items open a UI panel. Other items close the alert
 * panel and any parent panel named in closeParams, then pass the monster id to FindMonsterWatcher.
 * SetInfo must run before a click, because OnClickGoto dereferences itemData.
 */
using UnityEngine;
using Config;

public class MaterialItemData
{
    public MaterialItemType type;
    /// <summary>
    /// Read only when type is EUIPanel; every other type uses monsterPos instead.
    /// </summary>
    public Config.GetWayInfo panelURL;
    public Config.MonsterPosition monsterPos;
}
public class MaterialItem : AlertPanelContent 
{
    public UISprite imgFunc;
    public UILabel txtMapName;
    public UIButton btnGoto;

    private MaterialItemData itemData;
    public CloseParam closeParams;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGoto).onClick = OnClickGoto;
    }

    void OnClickGoto(GameObject go)
    {
        if (itemData.type == MaterialItemType.EUIPanel)
        {
            // A panel the player cannot open yet shows tip 311 and stops here.
            if (!ManagerTemplate<PlayerManager>.instance.isOpenUI(itemData.panelURL.panelId))
            {
                TipsManager.ShowTip(311); 
                return;
            }

            // For these three panel ids, a player whose guildInfo is null gets the guild apply
            // panel instead of the requested one.
            if (itemData.panelURL.panelId == 32 ||
                itemData.panelURL.panelId == 60 ||
                itemData.panelURL.panelId == 102)
            {
                if (ManagerTemplate<GuildManager>.instance.guildInfo == null)
                {
                    ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildApplyPanel", true, string.Empty, 0, closeParams);
                    return;
                }
            }

            ManagerTemplate<UIManager>.instance.ShowUIPanel(itemData.panelURL.panelPath, true, itemData.panelURL.panelIndex, 0, closeParams);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/ClosePanel/AlertPanelMaterialWhereFrom", true);
            if (closeParams != null && closeParams.name != null)
            {
                // 打开二级面板要关闭一级面板
                ManagerTemplate<UIManager>.instance.CloseUIPanel(closeParams.name, true);
            }
            FindMonsterWatcher.instance.FindMonsterAndAttack(itemData.monsterPos.monsterId);
        }
    }

    public override void SetData(object obj)
    {
        System.Collections.Generic.KeyValuePair<MaterialItemData, CloseParam> dt = (System.Collections.Generic.KeyValuePair<MaterialItemData, CloseParam>)obj;
        SetInfo(dt.Key, dt.Value);
    }

    public void SetInfo(MaterialItemData itemData, CloseParam cp)
    {
        closeParams = cp;
        this.itemData = itemData;
        if (itemData.type == MaterialItemType.EUIPanel)
        {
            GetWayInfo info = itemData.panelURL;
            // The button is hidden when the panel path is empty, so an entry with no destination
            // cannot be clicked.
            btnGoto.gameObject.SetActive(info.panelPath.Length > 0);
            imgFunc.spriteName = info.icon;
            txtMapName.text = info.describe;
        }
        else
        {
           MonsterPosition pos = itemData.monsterPos;

            btnGoto.gameObject.SetActive(pos!=null && pos.monsterId>0);
            imgFunc.spriteName = pos.icon;
            txtMapName.text = pos.describe;
        }
    }
}
