/*
 * One player entry in the adventure view. SetInfo shows the player's name and head image, and
 * gives the local player a different background. It also shows a flag when the guild manager
 * reports that adventure as entered. Clicking the entry passes its info to spiritWorldPanel, and
 * SetSelect highlights the item holding the given info.
 */
using UnityEngine;
using NetProtocol;

public class PlayerInfoItem : BaseInfoItem
{
    public UISprite imgSelect;
    public UISprite imgBackground;
    public SpiritWorldPanel spiritWorldPanel;
    public UISprite imgFlag;

    private AdventureInfo info;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick = OnSelectPlayer;
    }

    private void OnSelectPlayer(GameObject go)
    {
        spiritWorldPanel.SetSelectAdInfo(info);
    }

    public void SetSelect(AdventureInfo selectInfo)
    {
        // Compares references, so only the same AdventureInfo object counts as selected.
        SetSelect(selectInfo == info);
    }

    private void SetSelect(bool isSelect)
    {
        imgSelect.gameObject.SetActive(isSelect);
    }

    public override void SetInfo(AdventureInfo info)
    {
        this.info = info;
        txtName.text = info.player_info.name;
        // The head texture key is "HEAD_" followed by the career value and the sex value joined
        // together.
        imgHead.mainTexture = GetTexture("HEAD_" + info.player_info.career + info.player_info.sex);
        if (info.player_info.id == PlayerManager.me.id)
        {
            imgBackground.spriteName = "G_lj_dk01";
        }
        else
        {
            imgBackground.spriteName = "G_lj_dk02";
        }
        if (ManagerTemplate<GuildManager>.instance.IsEnterAdventure(info.id))
        {
            imgFlag.gameObject.SetActive(true);
        }
        else
        {
            imgFlag.gameObject.SetActive(false);
        }
    }
}
