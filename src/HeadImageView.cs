/*
 * Shows a player's profile card with level, nickname, VIP, guild, location text and head image.
 * The self mode adds upload and location-visibility buttons, and the other-player mode adds
 * add-friend and chat buttons. Start picks the mode by whether btnUploadImg is assigned.
 * UpdateInfo fills the labels from targetPlayerInfo each time the panel is enabled. The head image
 * comes from a local prefab, or is downloaded when icon_url starts with "http". An uploaded image
 * arrives through the SDK completion event, is displayed, and is then sent to the server by
 * OnSaveImage.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;
using System;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class HeadImageView : UIViewBase
{
    public UIButton btnViewHeadImg;
    public UILabel txtNickName;
    public UILabel txtLv;
    public UILabel txtAddress;
    public UILabel txtGuildName;
	public UILabel txtGuildPos;
	public GameObject GuildInfo;
    public UITexture headImage;
    /// <summary>
    /// URL from the last finished upload; OnSaveImage sends it to the server only when it is
    /// non-empty.
    /// </summary>
    private string _newImageUrl;
    public UILabel vipLabel;
    public UIButton btnUploadImg;
    public UIButton btnSave;
    public UIButton btnCancel;
    public UIButton btnHide;
    public UIButton btnShow;
    public UIButton btnAddFriend;
    public UIButton btnChat;
    /// <summary>
    /// Player being shown. Where it is null, the code falls back to PlayerManager.me, so an
    /// other-player panel needs SetTargetPlayerInfo before its data is drawn.
    /// </summary>
    private PlayerAllInfo targetPlayerInfo;

    private bool isSelfPanel = true;
    private string hideLocationOT = "gpsLocationHide";
    private string noLocationOT = "gpsLocationNo";

    void Start()
    {
        // An assigned upload button marks the self panel, which wires the edit buttons, the SDK
        // upload event and the role-property event; otherwise only add-friend and chat are wired.
        if (btnUploadImg != null)
        {
            Pool.GetComponent<UIEventListener>(btnViewHeadImg).onClick = ShowHeadImage;
            Pool.GetComponent<UIEventListener>(btnUploadImg).onClick = OnImageUpload;
            Pool.GetComponent<UIEventListener>(btnSave).onClick = OnSaveImage;
            Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnCancel;
            Pool.GetComponent<UIEventListener>(btnHide).onClick = OnHide;
            Pool.GetComponent<UIEventListener>(btnShow).onClick = OnShow;

            // The handler is removed before it is added so the add does not stack on an earlier
            // registration of the same handler.
            PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, SDKManager.UPLOAD_IMAGE_COMPLETE, _UploadImageComplete);
            PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, SDKManager.UPLOAD_IMAGE_COMPLETE, _UploadImageComplete);
            // ROLE_PROPERTY raised by PlayerManager rewrites the address label through
            // _UploadAddress.
            PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, RoleNotes.ROLE_PROPERTY, _UploadAddress);
			targetPlayerInfo = PlayerManager.me;
		} else {
			Pool.GetComponent<UIEventListener>(btnAddFriend).onClick = OnClickbtnAddFriend;
			Pool.GetComponent<UIEventListener>(btnChat).onClick = OnClickbtnChat;
		}
    }
    #region btnViewHeadImg
    private void ShowHeadImage(GameObject go)
    {
        RoleComPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
        if (panel)
        {
            panel.HideOtherView(panel.nRoleViewClone);
        }
    }
    #endregion
    
    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so the first UpdateInfo runs with
    /// targetPlayerInfo still null and falls back to PlayerManager.me. When btnCancel is assigned,
    /// OnCancel also clears any save/cancel state left from an earlier edit.
    /// </summary>
    void OnEnable()
    {
        UpdateInfo();
        if (btnCancel != null)
        {
            OnCancel(btnCancel.gameObject);
        }
    }

    /// <summary>
    /// 显示模式
    /// </summary>
    /// <param name="enable"></param>
    public void ShowOtherHeadImageView(bool enable)
    {
        // Passing true sets other-player mode and activates the object, which triggers OnEnable
        // and so UpdateInfo.
        isSelfPanel = !enable;
        gameObject.SetActive(enable);
    }

    void UpdateInfo()
    {
        if (targetPlayerInfo == null) targetPlayerInfo = PlayerManager.me;
        PlayerAllInfo info = targetPlayerInfo;
        if (info != null)
        {
			txtLv.text = "Lv" + info.lv.ToString ();
            // Location precedence: a show flag of 0 wins, then an empty location string gives the
            // no-location text, otherwise the raw location is shown. The hide/show buttons are
            // switched here only for the local player.
            if (info.is_show_location == 0)
            {
                txtAddress.text = OTManager.Get(hideLocationOT);
                if (info == PlayerManager.me)
                {
                    btnHide.gameObject.SetActive(false);
                    btnShow.gameObject.SetActive(true);
                }
            }
            else if (info.location_info.Length == 0)
            {
                txtAddress.text = OTManager.Get(noLocationOT);
            }
            else
                txtAddress.text = info.location_info;
            
			txtNickName.text = info.nick_name;
        }
        if (vipLabel != null)
        {
            vipLabel.text = "V" + info.vip;
        }

		// A null guild name hides the guild block; an empty name keeps it active with an empty
		// label. For example, guild_pos 2 builds the key "guild_member_position2", whose text is
		// appended after "<guild name>". For the local player the position comes from
		// GuildManager.memberInfo instead.
		if (targetPlayerInfo.guild_name != null) {
			GuildInfo.SetActive (true);
			string pos=string.Empty;
			if (targetPlayerInfo.id == PlayerManager.me.id) {
				if (ManagerTemplate<GuildManager>.instance.memberInfo != null)
					pos = "guild_member_position" + ManagerTemplate<GuildManager>.instance.memberInfo.position;
			} else {
				pos = "guild_member_position" + targetPlayerInfo.guild_pos;
			}

			txtGuildName.text = targetPlayerInfo.guild_name.Length > 0 ? "<" + targetPlayerInfo.guild_name + ">" +OTManager.instance.GetOT(pos) : string.Empty;
		} else {
			GuildInfo.SetActive (false);
		}

		_ShowDefaultImage();
    }

    /// <summary>
    /// Sends is_show 0 and updates the label and buttons at once, without waiting for any reply.
    /// </summary>
    public void OnHide(GameObject go)
    {
        IsShowLocationReq req = new IsShowLocationReq();
        req.is_show = 0;
        ProtocolManager.instance.SendMessage(CommandCode.IS_SHOW_LOCATION_REQ, req);
        txtAddress.text = OTManager.Get(hideLocationOT);
        btnHide.gameObject.SetActive(false);
        btnShow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sends is_show 1 and swaps the buttons; the address label stays as it was until
    /// _UploadAddress or UpdateInfo rewrites it.
    /// </summary>
    public void OnShow(GameObject go)
    {
        PlayerAllInfo info = targetPlayerInfo;
        IsShowLocationReq req = new IsShowLocationReq();
        req.is_show = 1;
        ProtocolManager.instance.SendMessage(CommandCode.IS_SHOW_LOCATION_REQ, req);
        btnHide.gameObject.SetActive(true);
        btnShow.gameObject.SetActive(false);
    }

    #region btnUploadImg
    public void OnImageUpload(GameObject go)
    {
        // The result comes back as UPLOAD_IMAGE_COMPLETE, which _UploadImageComplete handles.
        ManagerTemplate<SDKManager>.instance.UploadImage();
    }
    #endregion

    #region btnCancel
    /// <summary>
    /// Returns to view state and redraws the head image from targetPlayerInfo.icon_url, replacing
    /// an image shown from an upload that was not saved.
    /// </summary>
    void OnCancel(GameObject go)
    {
        btnSave.gameObject.SetActive(false);
        btnCancel.gameObject.SetActive(false);
        btnUploadImg.gameObject.SetActive(true);
        ShowBtnLocation();
        _ShowDefaultImage();
    }
    #endregion

    #region btnSave
    void OnSaveImage(GameObject go)
    {
        // The hide button is shown first, then ShowBtnLocation sets the final pair from
        // is_show_location. go is not read, so _UploadImageComplete can pass null.
        btnHide.gameObject.SetActive(true);
        btnShow.gameObject.SetActive(false);
        btnSave.gameObject.SetActive(false);
        btnCancel.gameObject.SetActive(false);
        btnUploadImg.gameObject.SetActive(true);

        ShowBtnLocation();

        if (!string.IsNullOrEmpty(_newImageUrl))
        {
            UploadImageToServer(_newImageUrl);
        }
    }
    #endregion

    private void ShowBtnLocation()
    {
        if (targetPlayerInfo == null)
            targetPlayerInfo = PlayerManager.me;

        PlayerAllInfo info = targetPlayerInfo;
        // A value of 0 shows the "show" button and the hidden text; any other value shows the
        // "hide" button and leaves the label alone.
        if (info.is_show_location == 0)
        {
            txtAddress.text = OTManager.Get(hideLocationOT);
            btnHide.gameObject.SetActive(false);
            btnShow.gameObject.SetActive(true);
        }
        else
        {
            btnHide.gameObject.SetActive(true);
            btnShow.gameObject.SetActive(false);
        }
    }

    private void _ShowDefaultImage()
    {
        PlayerAllInfo info = targetPlayerInfo;
        // Any icon_url not starting with "http" uses a bundled prefab named from career and sex;
        // for example career 2 and sex 1 give UI/Texture/HeadImage/HEAD2_21.
        if (!info.icon_url.StartsWith("http"))
        {
            name = "HEAD2_" + info.career.ToString() + info.sex.ToString();
            headImage.mainTexture = Pool.GetPrefab("UI/Texture/HeadImage/" + name) as Texture;
        }
        else
        {
            StartCoroutine(_ShowWebImage(info.icon_url));
        }
    }

    private void _UploadAddress(params object[] args)
    {
        // Always reads the local player and makes it the target, because the event comes from
        // PlayerManager.
        targetPlayerInfo = PlayerManager.me;
        if (targetPlayerInfo.is_show_location == 0)
        {
            txtAddress.text = OTManager.Get(hideLocationOT);
        }
        else
        {
            txtAddress.text = targetPlayerInfo.location_info;
            if (txtAddress.text.Length == 0)
            {
                txtAddress.text = OTManager.Get(noLocationOT);
            }
        }
    }

    private void _UploadImageComplete(params object[] args)
    {
        // A non-string first argument gives null. Display starts before saving, and
        // OnSaveImage(null) then sends the stored URL.
        string url = args[0] as string;
        StartCoroutine(_ShowWebImage(url));
        _newImageUrl = url;
        OnSaveImage(null);
    }

    IEnumerator _ShowWebImage(string url)
    {
        // The 1x1 texture is a placeholder; LoadImageIntoTexture resizes it to the downloaded
        // image once the WWW request has finished.
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);
        headImage.mainTexture = texture;
    }

    private void UploadImageToServer(string url)
    {
        SetIconUrlReq req = new SetIconUrlReq();
        req.icon_url = url;
        ProtocolManager.instance.SendMessage(CommandCode.SET_ICON_URL_REQ, req);
		// Updating the cached icon_url makes later redraws of the self panel take the download
		// path.
		PlayerManager.me.icon_url = url;
    }

    private void OnClickbtnAddFriend( GameObject go )
    {
        if ( targetPlayerInfo != null )
        {
            FriendAddReq notice = new FriendAddReq(); 
            // The request carries an array of one ID.
            notice.ids = new long[1];
            notice.ids[ 0 ] = targetPlayerInfo.id;
            Facade.Instance.SendNotification(Social_NewCommand.NAME, notice, "_SOCIAL_ADD_FRIEND");
        }
    }

    public void SetTargetPlayerInfo( PlayerAllInfo target )
    {
        targetPlayerInfo = target;
    }

    private void OnClickbtnChat( GameObject go )
    {
        // Below level 20 the local player gets tip 545 and nothing is sent; level 20 passes.
        if (PlayerManager.me.lv < 20)
        {
            TipsManager.ShowTip(545);
            return;
        }

        if ( targetPlayerInfo != null )
        {
            // Opens a private chat with the target, prefilled with the "chat_hi" text.
            ChatPrivateOBJ o = new ChatPrivateOBJ();
            o.playerID = targetPlayerInfo.id;
            o.playerName = targetPlayerInfo.nick_name;
            o.playerVIP = targetPlayerInfo.vip;
            o.message = OTManager.Get("chat_hi");
            Facade.Instance.SendNotification("CHAT_PRIVATE", o);
        }
    }
}
