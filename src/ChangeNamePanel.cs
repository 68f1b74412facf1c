/*
 * Rename panel. First init takes the first CfgRename row and calls Show, which requests a random
 * name and shows either the gold or the item cost depending on whether the player holds the rename
 * card. The confirm button strips markup from the input and rejects the name if anything was
 * removed. It then sends the change request if the player has the rename item or more gold than
 * the cost, and otherwise closes and opens the charge panel. Replies arrive through
 * ProtocolManager listeners: the change-name listener is removed after each reply, and the
 * random-name listener is removed on destroy.
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

/// <summary>
/// 改名面板
/// </summary>
public class ChangeNamePanel : Panel
{
    public UIInput mNameInput;
    public GameObject mGoldGO;
    public GameObject mItemGO;
    public UILabel mGoldCost;
    public UILabel mItemCost;

    /// <summary>
    /// The first rename config row. It stays null if the table is empty.
    /// </summary>
    private CfgRename mRenameData;
    private RenameDataTbl mDataTbl;

    public void OnCloseBtnClick()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }

    protected override void _OnDestroy()
    {
        // Pairs with the registration made in RandomName.
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.RANDOM_NAME_RESP, OnGetRandomNameComp);
    }

    protected override void _FirstInit()
    {
        mDataTbl = ConfigDataManage.getInstance().RenameDataTbl;
        // Only the first row is used.
        if (mDataTbl.data.Count > 0)
        {
            mRenameData = mDataTbl.data[0];
        }
        Show();
    }

    public void OnEnsureBtnClick()
    {
        // Counts the item by the config's goods type, while Show checks a fixed item id.
        int itemCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(mRenameData.goods.type);
        int goldCost = mRenameData.gold;
        int ownGold = ManagerTemplate<PlayerManager>.instance.GetProperty<int>("gold");
        // StripSymbols removes NGUI markup such as colour tags. If anything was removed the
        // lengths differ and the name is rejected, so "[ff0000]Bob" fails.
        string newName = NGUIText.StripSymbols(mNameInput.value);
        if (newName.Length != mNameInput.value.Length)
        {
            TipsManager.ShowTip("名字中含有非法字符，请重新输入");
            return;
        }
        // Holding the item takes priority over gold. Gold must be strictly greater than the cost,
        // so gold equal to the cost goes to the charge branch.
        if (itemCount > 0)
        {
            PlayerChangeNameReq req = new PlayerChangeNameReq();
            req.new_name = newName;
            // The reply listener is registered before the request goes out.
            ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_NAME_RESP, ChangeNameResp);
            ProtocolManager.instance.SendMessage(CommandCode.PLAYER_CHANGE_NAME_REQ, req);
        }
        else if (ownGold > goldCost)
        {
            PlayerChangeNameReq req = new PlayerChangeNameReq();
            req.new_name = newName;
            ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_NAME_RESP, ChangeNameResp);
            ProtocolManager.instance.SendMessage(CommandCode.PLAYER_CHANGE_NAME_REQ, req);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
            JumpChargePanel.Show(null);
        }
    }

    void ChangeNameResp(object[] args)
    {
        // The reply object is read from args[1]. Result 0 means success, and 1 and every other
        // value each get their own tip.
        PlayerChangeNameResp resp = args[1] as PlayerChangeNameResp;
        if (resp.result == 0)
        {
            TipsManager.ShowTip("改名成功！");
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
            // The local name is taken from the server's reply, then a notification asks for the
            // role info to refresh.
            ManagerTemplate<PlayerManager>.instance.ChangeMeName(resp.name);
            PureMVC.Patterns.Facade.Instance.SendNotification("ROLE_UDPATE_PLAYER_INFO");
        }
        else if (resp.result == 1)
        {
            TipsManager.ShowTip("名字已存在！");
        }
        else
        {
            TipsManager.ShowTip("非法的名字！");
        }
        // Removed for every result, so each confirm click registers the listener again.
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CHANGE_NAME_RESP, ChangeNameResp);
    }

    void Show()
    {
        RandomName();
        base.gameObject.SetActive(true);
        // The input is cleared after the random-name request is sent, and the reply fills it in
        // later.
        mNameInput.value = string.Empty;
        int cardCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(291001L);
        // With no card, the gold view is shown and both cost labels are filled. mRenameData is
        // loaded here if first init left it null.
        if (cardCount == 0)
        {
            mGoldGO.SetActive(true);
            mItemGO.SetActive(false);
            if (mRenameData == null)
            {
                if (mDataTbl.data.Count > 0)
                {
                    mRenameData = mDataTbl.data[0];
                    mGoldCost.text = string.Empty + mRenameData.gold;
                    mItemCost.text = "*" + mRenameData.goods.num;
                }
            }
            else
            {
                mGoldCost.text = string.Empty + mRenameData.gold;
                mItemCost.text = "*" + mRenameData.goods.num;
            }
        }
        else
        {
            mGoldGO.SetActive(false);
            mItemGO.SetActive(true);
        }
    }

    public void RandomName()
    {
        RandomNameReq req = new RandomNameReq();
        req.sex = PlayerManager.me.sex;
        ProtocolManager.instance.SendMessage(CommandCode.RANDOM_NAME_REQ, req);
        // The listener is added after sending and is removed when the panel is destroyed on close.
        ProtocolManager.instance.AddProtocolListent(CommandCode.RANDOM_NAME_RESP, OnGetRandomNameComp);
    }

    void OnGetRandomNameComp(object[] args)
    {
        RandomNameResp resp = args[1] as RandomNameResp;
        // The random name from the server replaces whatever is in the input.
        mNameInput.value = resp.name;
    }
}
