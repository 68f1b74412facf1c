/*
 * Popup for claiming the newest guild red envelope. On enable it hooks up the claim button, the
 * mask and the guild manager's claim-response event, then shows the envelope's sender and icon. An
 * icon starting with "http" is first shown as the default head image and then downloaded by a
 * coroutine; any other icon loads from the head-image resources. Claiming sends a request with op
 * 1, and the response event opens the info panel with the reply.
 */
using UnityEngine;
using System.Collections;

public class GuildRedPaperClaimPanel : Panel
{
    public UITexture playerIcon;
    public UILabel senderName;
    public UIButton claimBtn;
    public UISprite maskImg;

     private NetProtocol.GuildRedEnvolopeInfo _info = null;
     /// <summary>
     /// False while a web icon download is pending, meaning the placeholder is showing. Set back to
     /// true when the download finishes or when a resource icon is used.
     /// </summary>
     private bool _isOuterIconReady = true;
     
     protected override void _OnEnable()
     {
         base._OnEnable();
         Pool.GetComponent<UIEventListener>(claimBtn).onClick += _OnClickClaimBtn;
         Pool.GetComponent<UIEventListener>(maskImg).onClick += _OnClickMask;
         PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance,"GUILD_RED_ENVOLOPE_GET_RESP", _OnGuildRedPaperGetInfoUpdated);
         _UpdateContent();
     }

     protected override void _OnDisable()
     {
         base._OnDisable();
         Pool.GetComponent<UIEventListener>(claimBtn).onClick -= _OnClickClaimBtn;
         Pool.GetComponent<UIEventListener>(maskImg).onClick -= _OnClickMask;
         PrireLin.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_RED_ENVOLOPE_GET_RESP", _OnGuildRedPaperGetInfoUpdated); 
     }
     protected override void _OnDestroy()
     {
         base._OnDestroy();
         // For a web icon the texture is one that _ShowWebImage created at runtime, so it is
         // destroyed with the panel.
         if (_info != null && _info.icon != null && _info.icon.StartsWith("http"))
         {
             if (null != playerIcon && null != playerIcon.mainTexture)
             {
                 Destroy(playerIcon.mainTexture);
                 playerIcon.mainTexture = null;
             }
         }
     }

     private void _UpdateContent()
     {
         _info = ManagerTemplate<GuildManager>.instance.PeerNewGuildRedEnvolope();
         // The icon is updated before the null check, so a pending download is still restarted.
         // _ShowWebImage itself does nothing when _info is null.
         _UpdateIcon();
         if (_info == null)
         {
             return;
         }
         senderName.text = _info.sender_name;
     }

     private void _UpdateIcon()
     {
         // A download is still pending from an earlier enable, so it is started again.
         // StopAllCoroutines comes first so that only one download runs.
         if (!_isOuterIconReady)
         {
             StopAllCoroutines();
             StartCoroutine(_ShowWebImage());
         }
         else if(null != playerIcon && _info != null && _info.icon != null)
         {
             if (_info.icon.StartsWith("http"))
             {
                 playerIcon.mainTexture = Pool.GetPrefab("UI/Texture/HeadImage/" + ManagerTemplate<PlayerManager>.instance.GetDefaultIconUrl()) as Texture;
                 _isOuterIconReady = false;
                 // A coroutine can only start on an active object. If the object is inactive, the
                 // flag stays false so the next _UpdateIcon starts the download.
                 if (gameObject.activeSelf && gameObject.activeInHierarchy)
                 {
                     StartCoroutine(_ShowWebImage());
                 }
                 
             }
             else
             {
                 _isOuterIconReady = true;
                 playerIcon.mainTexture = Pool.GetPrefab("UI/Texture/HeadImage/" + _info.icon) as Texture;
             }
         }
     }

     private void _OnGuildRedPaperGetInfoUpdated(params object[] args)
     {
         // args[0] carries the server reply, which is passed straight to the newly shown info
         // panel.
         NetProtocol.GuildRedEnvolopeGetResp resp = args[0] as NetProtocol.GuildRedEnvolopeGetResp;
         GameObject infoPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperInfoPanel");
         infoPanel.GetComponent<GuildRedPaperInfoPanel>().UpdateContent(resp);
     }

     private void _OnClickMask(GameObject go)
     {
         ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Guild/Page/RedPaper/GuildRedPaperClaimPanel", true);
     }


     private void _OnClickClaimBtn(GameObject go)
     {
         // Only state 0 can be claimed, the same state for which the list item shows its claim
         // button.
         if (_info.state != 0)
         {
             return;
         }
         int msgId = (int)NetProtocol.MessageType.GUILD_RED_ENVOLOPE_GET_REQ;
         NetProtocol.GuildRedEnvolopeGetReq req = new NetProtocol.GuildRedEnvolopeGetReq();
         req.id = _info.id;
         // op 1 asks to claim; the list item's read button sends op 2 for the same message.
         req.op = 1;
         PrireLin.Managers.ProtocolManager.Send(msgId, req);
     }

     private IEnumerator _ShowWebImage()
     {
         if (!_isOuterIconReady && _info != null && _info.icon != null && _info.icon.StartsWith("http"))
         {
             string url = _info.icon;
             Texture2D texture = new Texture2D(1, 1);
             WWW www = new WWW(url);
             // The coroutine waits here until the download completes, then copies the image into
             // the 1x1 texture created above.
             yield return www;
             www.LoadImageIntoTexture(texture);
             playerIcon.mainTexture = texture;
             www.Dispose();
             www = null;
             // Marks the icon as ready so later _UpdateIcon calls do not start the download again.
             _isOuterIconReady = true;
         }
     }
}
