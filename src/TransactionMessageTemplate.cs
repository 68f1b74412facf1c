/*
 * One row of the incoming-trade popup: SetInfo stores an inviter name and displays it, and the
 * accept and cancel buttons answer that inviter with a TRANSACTION_RESPONSE_REQ message. After
 * either button the invitation is deleted from TransactionManager by name, the owning panel
 * rebuilds, and the panel closes once no invitations remain.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class TransactionMessageTemplate : MonoBehaviour
{
    public TransactionRequestPanel RequestPanel;


    public UILabel RequestDesc;
    public UIButton CheckButton;
    public UIButton CancelButton;

    private string _respName;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(CheckButton).onClick = OnClickAccept;
        Pool.GetComponent<UIEventListener>(CancelButton).onClick = OnClickCancel;
    }

    /// <summary>
    /// 初始化名字
    /// </summary>
    /// <param name="RequestInfo"></param>
    public void SetInfo(string RequestInfo)
    {
        _respName = RequestInfo;
        RequestDesc.text = string.Format("{0}申请与您交易", _respName);
    }



    private void OnClickCancel(GameObject go)
    {
        SendResponse(false);
        UpdateIconDisplay();
    }

    private void OnClickAccept(GameObject go)
    {
        // Accepting requires the inviter's avatar to be present in the current map; otherwise tip
        // 1001002 is shown and no response is sent, yet the invitation is still removed.
        if (MapSceneManager.instance.getAvatarData(TransactionManager.instance.GetRequestByName(_respName).invoter_id, PlayerData.PlayerType.Player) == null)
        {
            TipsManager.ShowTip(1001002);
        }
        else
        {
            SendResponse(true);
        }
        UpdateIconDisplay();
    }

    private void SendResponse(bool isAccept)
    {
        TransactionResponseReq reqMsg = new TransactionResponseReq();
        TransactionRequestInfoResp info = TransactionManager.instance.GetRequestByName(_respName);
        // response is 1 for accept and 2 for decline, and stays 0 with player_id unset when the
        // invitation is no longer stored.
        int _response = 0;
        if (info != null)
        {
            reqMsg.player_id = info.invoter_id;
            if (isAccept)
            {
                _response = 1;
            }
            else
            {
                _response = 2;
            }
        }
        reqMsg.response = (byte)_response;
        ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_RESPONSE_REQ, reqMsg);
    }

    private void UpdateIconDisplay()
    {
        int _num = TransactionManager.instance.DeleteRequestByName(_respName);
        RequestPanel.InitData();
        EventManager.instance.DispatchEvent(
            TransactionManager.instance, "TRANSACTION_ON_GET_OTHER_PLAYER_REQ");
        if (_num < 1)
        {
            UIManager.instance.CloseUIPanel(RequestPanel, true);
        }
    }
}
