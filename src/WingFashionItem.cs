/*
 * Shows one wing fashion as an item in WingFashionPanel: its level, name, small texture, owned
 * level or description, expiry countdown, equipped marker, and a red hint when the next cost is
 * affordable. SetInfo looks up the fashion in WingManager.WingInfo.fashions by config id and fills
 * all of this. The entry it finds is kept for Update, which refreshes the remaining time about
 * once a second until the expiry passes. Clicks on the parent object select the item through the
 * panel. OnClickActiveBtn acts on MType, either sending a change-fashion request to the server or
 * handing the config to the panel. GetIndex returns a state code from 1 to 4 for a config.
 */
using UnityEngine;
using NetProtocol;
using System;


public class WingFashionItem : MonoBehaviour
{
	public const string blue = "JS_blue_button";
	public const string yellow = "JJ_red_button";



	public GameObject EquipTip;

	public UILabel PropertyLabel;

	public UILabel chanDi;


	private NetProtocol.WingFashion wingFashion;

	public GameObject timeShow;

	public UILabel txtLeftTime;
	
	public UILabel txtJieji;

	public UILabel txtFashionName;

	public UILabel txtMaterial;

	
	public UILabel txtCanActivate;

	public UISprite imgSelect;

	public UISprite imgHasRide;

	public WingFashionPanel wingFashionPanel;

	public TextureAssetLoader wingLoader;


	Config.WingFashionCfg fashionCfg;

	public UISprite sprHitRed;

	public activeType MType = activeType.huoqu;

	
	void Awake()
	{
		// The click listener is placed on the parent object, so this component must sit under the
		// object that receives clicks.
		UIEventListener.Get(transform.parent.gameObject).onClick = OnClickSelect;
	}

	void OnClickActiveBtn(GameObject go)
	{
		switch(MType)
		{
		// huanhua selects the config in the panel and asks the server to switch to it; quxiao
		// sends the same request with id 0.
		case activeType.huanhua:
		{	
			wingFashionPanel.SetSelectFahionCfg(fashionCfg);
			WingChangeFashionReq cr = new WingChangeFashionReq();
			cr.id = fashionCfg.id;
			PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.WING_CHANGE_FASHION_REQ, cr);
		}
			break;
		case activeType.huoqu:
        case activeType.jihuo:
            // Config id 100000 opens FestivalComPanel, with a close parameter naming the wing
            // panel, instead of handing the config to the wing panel.
            if (fashionCfg.id == 100000)
            {
                CloseParam cp = new CloseParam();
                cp.name = "UI/Prefab/Wing/WingNewPanel";
                cp.funEx = "1";

                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/FestivalComPanel", true, "1", 0, cp);
            }
            else
            {
                wingFashionPanel.SetActiveShow(fashionCfg);
                wingFashionPanel.SetSelectFahionCfg(fashionCfg);
            }
			break;
		case activeType.quxiao:
		{
			WingChangeFashionReq cr = new WingChangeFashionReq();
			cr.id = 0;
			PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.WING_CHANGE_FASHION_REQ, cr);
		}
			break;
		}
		
	}

	void OnClickSelect(GameObject go)
	{
		wingFashionPanel.SetSelectFahionCfg(fashionCfg);

		SetSelect(true);
	}

	public void SetSelect(bool isSelect)
	{
		imgSelect.gameObject.SetActive(isSelect);
	}


	public void SetSelect(Config.WingFashionCfg fCfg)
	{
		SetSelect (fCfg == fashionCfg);
	}

	public static int GetIndex(Config.WingFashionCfg fashionCfg)
	{
		// Result: 1 if owned and equipped, 3 if owned but not equipped, 2 if not owned and
		// checkCanActivie returns true, and 4 otherwise.
		int index = 0;

		var mInfo = ManagerTemplate<WingManager>.instance.WingInfo;
		
		var temp = System.Array.Find(mInfo.fashions, (e) => {
			return e.id == fashionCfg.id;
		});
		if (temp != null)
		{
			//已经激活
			if (mInfo.fashion == temp.id)
			{
				index = 1;
			}
			else {
				index = 3;
			}
		}
		else 
		{

			var cfg = ManagerTemplate<WingManager>.instance.GetWingcfg(mInfo.cfg_id);
			
			//没激活
			index = ManagerTemplate<WingManager>.instance.checkCanActivie(fashionCfg) ? 2 : 4;
			
			
		}
		return index;
	}

	public void SetInfo(Config.WingFashionCfg fashionCfg , bool isSelect = false)
	{
		this.fashionCfg = fashionCfg;

		WingGetResp mInfo = ManagerTemplate<WingManager>.instance.WingInfo;
		timeShow.SetActive(false);
		EquipTip.SetActive(false);

		txtJieji.text = fashionCfg.level + "阶";
		txtFashionName.text = fashionCfg.name;
		wingLoader.SetAsset(fashionCfg.resourceSmall);
		
		SetSelect (isSelect);
		if (isSelect)
		{
			wingFashionPanel.SetSelectFahionCfg(fashionCfg);
		}

		//判断是否是骑乘
		imgHasRide.gameObject.SetActive(mInfo.fashion == fashionCfg.id);

		// Null when the player does not own this fashion; Update then never touches the countdown.
		wingFashion = System.Array.Find(mInfo.fashions, (e) => {
			return e.id == fashionCfg.id;
		});

		int lv = 1;
		if (wingFashion != null)
		{
			lv = wingFashion.lv;
			// A time of 0 keeps the countdown hidden, both here and in Update.
			timeShow.SetActive(0 != wingFashion.time);
			
			if (mInfo.fashion == fashionCfg.id)
			{
				EquipTip.SetActive(true);

			}
			chanDi.enabled = false;
			PropertyLabel.text = lv + "级幻化";


		}
		else {
			
			PropertyLabel.text = "未激活";
			chanDi.enabled = true;
			chanDi.text = fashionCfg.desc;	
		}

        int costCount = 0;
        int costGoodsId = 0;
        bool enough = false;
        // Owned fashions are priced for their next level and others for activation; only the
        // enough flag is used here.
        if (wingFashion != null)
        {
            ManagerTemplate<WingManager>.instance.GetLevelUpCost(wingFashion.id, wingFashion.lv, out costCount, out costGoodsId, out enough);
        }
        else
        {
            ManagerTemplate<WingManager>.instance.GetActiveCost(fashionCfg, out costCount, out costGoodsId, out enough);
        }

        if (enough)
        {
            sprHitRed.gameObject.SetActive(true);
        }
        else
        {
            sprHitRed.gameObject.SetActive(false);
        }
        
        
	}

	/// <summary>
	/// timeDel counts down from timeTick, so the label refreshes about once a second rather than
	/// every frame.
	/// </summary>
	float timeDel = 1.0f;
	float timeTick = 1.0f;
	void Update()
	{



		timeDel -= Time.deltaTime;
		if (timeDel <= 0)
		{
			timeDel = timeTick;
			if (wingFashion != null && wingFashion.time != 0)
			{
				
				
				// The server time is divided by 1000 before subtracting. For example, time 1000
				// and a server time of 400000 leave 600, which is formatted as the remaining time.
				long temp = wingFashion.time - ManagerTemplate<TimeManager>.instance.CurServerTime()/1000;
				// Once the result is negative, the countdown is hidden, and only SetInfo shows it
				// again.
				if (temp >= 0)
				{
					txtLeftTime.text = TimeManager.TimeFormatFullShow((int)temp);
				}
				else {
					timeShow.gameObject.SetActive(false);
				}
			}
		}

	}

	public enum activeType
	{
		huoqu = 0,
		jihuo = 1,
		huanhua = 2,
		quxiao = 3
	}
}
