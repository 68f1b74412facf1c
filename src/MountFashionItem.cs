/*
 * Shows one mount fashion entry in a list: name, icon, level or description, equipped tag,
 * remaining-time countdown, and a red dot when its activation or level-up cost is met. SetInfo
 * must run first: it stores the config and the player's owned fashion, found through MountManager,
 * and the click handlers and Update then read those fields. Depending on MType, a button click
 * goes to the owning NewMountFashionPanel or straight to the server as a fashion change request.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;

public class MountFashionItem : MonoBehaviour
{
	public const string blue = "JS_blue_button";
	public const string yellow = "JJ_red_button";

	//按钮上的文字
	public UILabel YellowLabel;
	private MountFashion mountFashion = null;
	//已装备标签
	public GameObject EquipTip;
	//等级属性
	public UILabel PropertyLabel;
	public UILabel chanDi;
    //时间显示
    float timeDel = 1;
    float timeTick = 1;
    public GameObject timeShow;
    public UILabel txtLeftTime;
    
	public UIButton activeBtn;
	public UISprite ActiveBtnSprite;
	public UILabel ActiveLabel;
	public UILabel txtJieji;
	public UILabel txtFashionName;
	public UILabel txtMaterial;
	public UILabel txtCanActivate;
	public UISprite imgSelect;
	public NewMountFashionPanel mountFashionPanel;
	private Config.MountFashionCfg infoCfg;
	private MountGetResp mountInfo;
	public TextureAssetLoader rideLoader;

	private List<string> colorJiejiList = new List<string> { "[ffffff]", "[a1caff]", "[ea59fb]", "[f9ab3d]", "[fe6a6a]" };

	public WingFashionItem.activeType MType;

	public UISprite sprHitRed;

	void Awake()
	{
		Pool.GetComponent<UIEventListener>(activeBtn).onClick = OnClickActiveBtn;
		// Clicking anywhere on the parent row selects this entry, while the button inside it runs
		// the MType action.
		Pool.GetComponent<UIEventListener>(this.transform.parent.gameObject).onClick = OnClickSelect;
	}

	void OnClickActiveBtn(GameObject go)
	{
		// huanhua selects and equips this fashion; huoqu and jihuo only select it and show its
		// activation view; quxiao sends id 0 in the change request without changing the selection.
		switch (MType)
		{
			case WingFashionItem.activeType.huanhua:
				this.mountFashionPanel.SetSelectFashion(infoCfg);
				//幻化
				MountChangeFashionReq fashionChange = new MountChangeFashionReq();
				fashionChange.id = infoCfg.id;
				PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.MOUNT_CHANGE_FASHION_REQ, fashionChange);
				break;
			case WingFashionItem.activeType.huoqu:
			case WingFashionItem.activeType.jihuo:
				this.mountFashionPanel.SetSelectFashion(infoCfg);
				this.mountFashionPanel.SetActiveShow(infoCfg);
				break;
			case WingFashionItem.activeType.quxiao:
				MountChangeFashionReq fashionChange1 = new MountChangeFashionReq();
				fashionChange1.id = 0;
				PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.MOUNT_CHANGE_FASHION_REQ, fashionChange1);
				break;
		}

	}

	void OnClickSelect(GameObject go)
	{
		this.mountFashionPanel.SetSelectFashion(infoCfg);
	}

	public void SetSelect(bool isSelect)
	{
		imgSelect.gameObject.SetActive(isSelect);
	}

	public void SetSelect(Config.MountFashionCfg cfg)
	{
		SetSelect(cfg == infoCfg);
	}

	/// <summary>
	/// Ranks a fashion by state: 1 when owned and equipped, 3 when owned but not equipped, 2 when
	/// not owned but checkCanActivie allows it, 4 otherwise. Example: an owned fashion whose id
	/// differs from MountInfo.fashion gives 3.
	/// </summary>
	public static int GetIndex(Config.MountFashionCfg infoCfg)
	{
		int index = 0;
		//unlock
		MountGetResp mountInfo = ManagerTemplate<MountManager>.instance.MountInfo;
		MountFashion mf = System.Array.Find(mountInfo.fashions, e => e.id == infoCfg.id);

		if (mf != null)
		{
			//active or used
			if (mountInfo.fashion == mf.id)
			{
				index = 1;
			}
			else
			{
				index = 3;
			}
		}
		else if (ManagerTemplate<MountManager>.instance.checkCanActivie(infoCfg))
		{
			index = 2;
		}
		else
		{
			index = 4;
		}
		return index;
	}

	public void SetInfo(Config.MountFashionCfg infoCfg, bool isSelect = false)
	{
		this.mountInfo = ManagerTemplate<MountManager>.instance.MountInfo;
		this.infoCfg = infoCfg;

		//默认状态所有的显示都隐藏，然后根据具体情况显示隐藏或者显示
		EquipTip.SetActive(false);
        timeShow.SetActive(false);
		txtFashionName.text = infoCfg.name;

		rideLoader.SetAsset(infoCfg.resourceLittle);
		SetSelect(isSelect);
        
		if(isSelect)
		{
			this.mountFashionPanel.SetSelectFashion(infoCfg);
		}

		mountFashion = System.Array.Find(mountInfo.fashions, (e) => { return e.id == infoCfg.id; });
		int shengji = 1;

		if (mountFashion != null)
		{
			shengji = mountFashion.lv;
			// A time of 0 marks a fashion with no expiry, so the countdown stays hidden.
			timeShow.SetActive(0 != mountFashion.time);

			if (mountInfo.fashion == infoCfg.id)
			{
				EquipTip.SetActive(true);
			}
			chanDi.enabled = false;
			PropertyLabel.text = shengji.ToString() + "级幻化";
		}
		else
		{
			PropertyLabel.text = "未激活";
			
			
			//已拥有的不显示，尚未拥有的显示
			chanDi.enabled = true;
			chanDi.text = infoCfg.desc;
			
		}
			

		//坐骑红点
		int haveNum = 0;
		int needNum = 0;
		bool enoughCost = false;
		// Owned fashions check the cost of the next level from their current lv, unowned ones the
		// activation cost. Only enoughCost decides the red dot; the counts are not used here.
		if (mountFashion != null)
		{
			ManagerTemplate<MountManager>.instance.GetLevelUpCost(mountFashion.id, mountFashion.lv, out haveNum, out needNum, out enoughCost);
		}
		else
		{
			ManagerTemplate<MountManager>.instance.GetActiveCost(infoCfg, out haveNum, out needNum, out enoughCost);
		}

		if (enoughCost)
		{
			sprHitRed.gameObject.SetActive(true);
		}
		else
		{
			sprHitRed.gameObject.SetActive(false);
		}
	}

    void Update()
    {
        timeDel -= Time.deltaTime;
        if(timeDel<=0)
        {
            timeDel = timeTick;

            if (null != mountFashion)
            {
                if (0 != mountFashion.time)
                {
                    // Remaining time is the fashion's end time minus the current server time
                    // divided by the MILLISECOND date unit. A negative result means it has
                    // expired, so the whole countdown is hidden instead of formatted.
                    long spaceTime = mountFashion.time - ManagerTemplate<TimeManager>.instance.CurServerTime() / (int)TimeManager.DateUnit.MILLISECOND;
                    if (spaceTime >= 0)
                    {
                        txtLeftTime.text = TimeManager.TimeFormatFullShow((int)(spaceTime));
                    }
                    else
                    {
                        timeShow.gameObject.SetActive(false);
                    }
                }
            }

        }
    }

}
