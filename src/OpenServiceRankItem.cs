/*
 * Shows one ranking row and handles its check button. SetInfo stores the entry id and whether the
 * list is a guild ranking. CheckPlayer uses both to either request another player's details or
 * open a guild panel.
 */
using UnityEngine;
using PrireLin;
using PrireLin.Managers;

public class OpenServiceRankItem : MonoBehaviour
{
    [SerializeField]
    public UIButton nCheckBt;

    [SerializeField]
    public UILabel txtRank;

    [SerializeField]
    public UILabel txtName;

    [SerializeField]
    public UILabel txtValue;

    [SerializeField]
    public UISprite imgTop3;

    /// <summary>
    /// Id of this row's entry, used by CheckPlayer to request player details.
    /// </summary>
    long mPlayerID;

    /// <summary>
    /// 是否是公会
    /// </summary>
    bool isGuildz = false;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nCheckBt).onClick = CheckPlayer;
    }

    public void SetInfo(NetProtocol.RankInfo resp, bool isGuild = false)
    {
        isGuildz = isGuild;
        mPlayerID = resp.id;
        // Ranks 1 to 3 show a sprite chosen by rank number instead of text; for example, rank 2
        // uses the sprite name ending in 2. Higher ranks show the number.
        imgTop3.gameObject.SetActive(resp.rank <= 3);
        txtRank.gameObject.SetActive(resp.rank > 3);
        imgTop3.spriteName = "PH_TB_" + resp.rank;
        txtRank.text = resp.rank.ToString();
        txtValue.text = resp.value.ToString();
        if (isGuild)
        {
            txtName.text = resp.guild_name;
        }
        else
        {
            txtName.text = resp.player_name;
        }
    }

    void CheckPlayer(GameObject go)
    {
        if (!isGuildz)
        {
            // Clicking your own row does nothing.
            if (PlayerManager.me.id == mPlayerID)
                return;
            PlayerManager.instance.ReqOtherPlayerInfo(mPlayerID);
        }
        else
        {
            CloseParam param = new CloseParam();
            param.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
            // A guild id of 0 or less opens the guild application panel; otherwise the guild panel
            // opens. Both calls pass the activity panel's path as the close parameter.
            if (PlayerManager.me.guild_id <= 0)
            {
                UIManager.instance.ShowUIPanel("UI/Prefab/Guild/GuildApplyPanel", true, "1", ENUM_UI.ENUM_UI_NPC, param, 100);
            }
            else
            {
                UIManager.instance.ShowUIPanel("UI/Prefab/Guild/GuildPanel", true, "3", ENUM_UI.ENUM_UI_NPC, param, 100);
            }
        }
    }
}
