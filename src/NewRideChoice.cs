/*
 * Lets the player step forward and backward through the chain of mount configs and preview each
 * entry. sendResptoChoice stores the owned config and the server response. The arrow handlers then
 * move a browse cursor, _newcfg, which starts at the owned config on the first press. Each
 * successful step publishes the browsed config as MountManager.ShowMount, loads its panel image
 * and applies the locked or unlocked look. It then fills the property view with the server's real
 * values when the browsed entry is the current mount, or with config values otherwise.
 */
using UnityEngine;

public class NewRideChoice : MonoBehaviour {
    
	public TextureAssetLoader rideImageLoader;
    public NewRideProperty ridepro;
   
    public UIButton nRightBt;
    public UIButton nLeftBt;

	public UIScrollView InfoScrollView;

    //锁状锁
    public UISprite nLockSp;
    /// <summary>
    /// Owned config, set by sendResptoChoice; the lock check compares ids against it.
    /// </summary>
    Config.Mountcfg infocfg;

   	 NetProtocol.MountGetResp inforesp;

    /// <summary>
    /// Browse cursor; it stays null until the first arrow press copies infocfg into it.
    /// </summary>
    private Config.Mountcfg _newcfg;

    void Start()
    {
        nRightBt.gameObject.SetActive(false);
        nLeftBt.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(nRightBt).onClick = RightArrow;
        Pool.GetComponent<UIEventListener>(nLeftBt).onClick = LeftArrow;
    }

    public void RightArrow(GameObject go)
    {
        if (_newcfg == null)
        {
            _newcfg = infocfg;
        }
        // A nextId of 0 ends the chain, so pressing right on the last entry changes nothing.
        if (_newcfg.nextId == 0)
        {
            return;
        }
        _newcfg = ManagerTemplate<MountManager>.instance.GetMountCfg(_newcfg.nextId);
        ManagerTemplate<MountManager>.instance.ShowMount = _newcfg;
        rideImageLoader.SetAsset(_newcfg.panelResourceId);
        UpdateColor();

        Config.Mountcfg curCfg = ManagerTemplate<MountManager>.instance.CurMountcfg;
        if (curCfg == _newcfg)///新的坐骑与当前坐骑相同，显示真实属性
        {
            ridepro.showInfoProperty(inforesp);
        }
        else
        {
            ridepro.ShowSelectRideInfo(_newcfg); //刷新属性
        }

		if (InfoScrollView == null)
			return;

		InfoScrollView.ResetPosition ();
    }

    public void LeftArrow(GameObject go)
    {
        if (_newcfg == null)
        {
            _newcfg = infocfg;
        }
        // Finds the previous entry by searching for the config whose nextId is the cursor's id; a
        // null result at the start of the chain leaves everything unchanged.
        Config.Mountcfg newcfg = ManagerTemplate<MountManager>.instance.GetLastMountCfgByNextID(_newcfg.id);
        if (newcfg == null)
        {
            return;
        }
        _newcfg = newcfg;
        ManagerTemplate<MountManager>.instance.ShowMount = _newcfg;
        rideImageLoader.SetAsset(_newcfg.panelResourceId);
        UpdateColor();

        Config.Mountcfg curCfg = ManagerTemplate<MountManager>.instance.CurMountcfg;
        if (curCfg == _newcfg)///新的坐骑与当前坐骑相同，显示真实属性
        {
            ridepro.showInfoProperty(inforesp);
        }
        else
        {
            ridepro.ShowSelectRideInfo(_newcfg); //刷新属性
        }
    }

    void UpdateColor()
    {
        // Example: with infocfg.id 3, browsing to id 5 draws the image black and shows the lock,
        // while ids of 3 or lower stay white.
        if (infocfg.id < _newcfg.id)//拥有坐骑判断
        {
            rideImageLoader.GetComponent<UITexture>().color = Color.black;
            nLockSp.gameObject.SetActive(true);
        }
        else
        {
            rideImageLoader.GetComponent<UITexture>().color = Color.white;
            nLockSp.gameObject.SetActive(false);
        }
    }

    public void sendResptoChoice(NetProtocol.MountGetResp rep, Config.Mountcfg cfg)
    {
        infocfg = cfg;
        inforesp = rep;
    }

}
