/*
 * Shows the local player's adventure entry. SetInfo fills the name and head texture from the given
 * AdventureInfo, or from PlayerManager.me when it is null. Clicking btnSelect asks
 * spiritWorldPanel to show the player's own info.
 */
using UnityEngine;

public class MyInfoItem : BaseInfoItem
{
    public UIButton btnSelect;

    public SpiritWorldPanel spiritWorldPanel;

    public UISprite imgSelect;

    private NetProtocol.AdventureInfo info;

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.btnSelect).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnSelect);
    }

    private void OnClickBtnSelect(GameObject go)
    {
        this.spiritWorldPanel.ShowMyInfo();
    }

    public override void SetInfo(NetProtocol.AdventureInfo info)
    {
        this.info = info;
        this.imgSelect.gameObject.SetActive(true);
        if (info != null)
        {
            this.txtName.text = info.player_info.name;
            // The texture key joins career and sex as digits, e.g. career 2 and sex 1 give
            // "HEAD_21".
            this.imgHead.mainTexture = this.GetTexture("HEAD_" + info.player_info.career.ToString() + info.player_info.sex.ToString());
        }
        else
        {
            this.txtName.text = PlayerManager.me.nick_name;
            this.imgHead.mainTexture = this.GetTexture("HEAD_" + PlayerManager.me.career.ToString() + PlayerManager.me.sex.ToString());
        }
    }
}
