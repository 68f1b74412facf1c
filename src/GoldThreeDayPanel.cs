/*
 * Shows a three-day gold reward activity as scratch cards plus a claim button. Each
 * GoldThreeDayItem covers its card with a texture whose alpha is erased by a circular brush while
 * the mouse is held. Once more than 40 % of the card's pixels are no longer opaque, it sends a
 * draw request. GoldThreeDayPanel fills the labels and cards from the reward manager's gold
 * response and picks the button's label, colour and click handler from the claim flag and liveness
 * progress. It refreshes whenever the UPDATE_LUCK_DRAW_INFO event fires while it is enabled.
 */
using UnityEngine;
using System.Collections;
using NetProtocol;
using Config;
using System.Collections.Generic;
using PrireLin.Managers;

public class GoldThreeDayItem : MonoBehaviour {

	public UISprite num;
    public GameObject canOpeater;
	public UIButton tipsButton;
	/// <summary>
	/// Data from the latest SetInfo call and from the call before it; the pair lets SetInfo tell
	/// when the open state changes.
	/// </summary>
	private LuckDrawActivityType cachedLuckDrawActivityType;
	private LuckDrawActivityType cachedPreLuckDrawActivityType;

	public UITexture uiTex;
	Texture2D tex;
	private int mWidth;
	private int mHeight;
	private int brushSize;
	/// <summary>
	/// Pixel buffer reused by CheckSupport and ResetForeground.
	/// </summary>
	private Color[] colors;
	private bool test;
	/// <summary>
	/// Time of the last SetInfo call; Update allows scratching only after interval seconds have
	/// passed since then.
	/// </summary>
	private float setTime;
	private float minSupportOpenRate = 0.4f;
	private float interval = 1.0f;
	
	void Awake () {
		// GetPixels and SetPixel need a readable texture; the cover is edited in place on this
		// texture.
		tex = (Texture2D)uiTex.mainTexture;
		colors = tex.GetPixels();
		mWidth = tex.width;
		mHeight = tex.height;
		// Radius in pixels, e.g. 20 clears a disc about 40 pixels across.
		brushSize = 20;	//笔刷大小

		// Fires when a drag on the tips button ends; the tip is shown only while the card is in
		// state 0.
		Pool.GetComponent<UIEventListener>(tipsButton).onDragEnd = ClickTips;
	}


	void ClickTips(GameObject go)
	{
		if (cachedLuckDrawActivityType.isopen == 0) 
		{
			TipsManager.ShowTip(5771);
		}
	}

    void CheckSupport()
    {
        // Counts every pixel whose alpha isn't exactly 1, including any that were transparent from
        // the start; e.g. 4500 of 10000 gives 0.45, above 0.4, so a request is sent.
        colors = tex.GetPixels();
        int count = colors.Length;
        for (int i = 0; i < colors.Length; i++)
        {
            if (colors[i].a == 1f)
            {
                count = count - 1;
            }
        }
        var rate = (float)count / (float)colors.Length;
        if (rate > minSupportOpenRate)
        {
            // Sent after every stroke that leaves the rate above the threshold; id comes from the
            // type 8 activity data and Type from this card.
            LuckDrawActivityReq req = new LuckDrawActivityReq();
            req.id = (byte)ManagerTemplate<RewardManager>.instance.GetLuckDrawActivityDataByType(8).id;
            req.Type = cachedLuckDrawActivityType.id;
            ProtocolManager.instance.SendMessage(CommandCode.LUCK_DRAW_ACTIVITY_REQ, req);
        }
    }
    void Update()
    {
        if (Input.GetMouseButton(0) && uiTex.gameObject.activeInHierarchy)
        {
            if (cachedLuckDrawActivityType != null && cachedLuckDrawActivityType.isopen == 1)
            {
                // Scratching needs a card in state 1 and at least interval seconds since SetInfo.
                if (Time.time - setTime > interval)
                {
                    CheckPoint(Input.mousePosition);
                }
            }

        }
    }
    //检测是否按下
    bool CheckPoint(Vector3 pScreenPos)
	{
		//将屏幕坐标转换成世界坐标
		Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(pScreenPos);
		//将世界坐标转换成基于uiTex的局部坐标
		Vector3 localPos = uiTex.gameObject.transform.InverseTransformPoint(worldPos);
		// Local units are treated as pixels with the origin at the texture centre, so a hit must
		// fall within half the width and height each way.
		if (localPos.x > -mWidth / 2 && localPos.x < mWidth / 2 && localPos.y > -mHeight / 2 && localPos.y < mHeight / 2)
		{
			//纹理坐标转换成像素坐标
			int pX = (int)localPos.x;
			// The cast truncates toward zero.
			int pY = (int)localPos.y;
			// Walks a square of side 2 × brushSize around the hit and keeps only the pixels inside
			// the circle.
			for (int i = pX - brushSize; i < pX + brushSize; ++i)
			{
				for (int j = pY - brushSize; j < pY + brushSize; ++j)
				{
					//判断该像素点是否在笔刷内
					if (Mathf.Pow(i - localPos.x, 2) + Mathf.Pow(j - localPos.y, 2) > Mathf.Pow(brushSize, 2))
					{
						continue;
					}
					
					// Adding half the size moves from a centre origin to pixel indices, e.g. width
					// 200 and i = -90 gives column 10.
					Color color = tex.GetPixel(i + mWidth / 2, j + mHeight / 2);
					//需要更改的是alpha值
					color.a = 0;
					tex.SetPixel(i + mWidth / 2, j + mHeight / 2, color);
				}
			}
			// Apply pushes the edits to the texture before CheckSupport rereads the pixels.
			tex.Apply();

            CheckSupport();
            return true;
		}
		return false;
	}

	void ResetForeground() {
		if(tex){
			colors = tex.GetPixels();
			for (int i = 0; i < colors.Length; ++i)
			{
				// Alpha 1 on every pixel brings the whole cover back.
				colors[i].a = 1;
			}
			tex.SetPixels(colors);
			tex.Apply();
		}

	}

	public void SetInfo(LuckDrawActivityType data)
	{
		cachedLuckDrawActivityType = data;

		// The sprite name is the prefix plus the entry's data value.
		num.spriteName = "JR_" + cachedLuckDrawActivityType.data;
        switch (cachedLuckDrawActivityType.isopen)
        {
            //未开放
            case 0:
                canOpeater.SetActive(false);
                uiTex.gameObject.SetActive(true);
                setTime = Time.time;
                ResetForeground();
                break;
            //可开放领奖
            case 1:
                canOpeater.SetActive(true);
                uiTex.gameObject.SetActive(true);
                setTime = Time.time;
                // In state 1 the cover is restored only when the previous data was in a different
                // state, so a partly scratched card keeps its progress across refreshes in the
                // same state.
                if(cachedPreLuckDrawActivityType != null && cachedPreLuckDrawActivityType.isopen != cachedLuckDrawActivityType.isopen)
                {
                    ResetForeground();
                }
                break;
            //已领取
            case 2:
                canOpeater.SetActive(false);
                ResetForeground();
                // Claimed cards get a full cover reset and then hide the texture.
                uiTex.gameObject.SetActive(false);
                break;
        }

        // Stored after the switch so the next call compares against this one.
        cachedPreLuckDrawActivityType = cachedLuckDrawActivityType;
	}
	
}

public class GoldThreeDayPanel : UIViewBase
{
	public UISprite currencyIcon;
	public UILabel currencyToltalCount;
	public UILabel timeTips;
    public UIButton btnGetReward;
    public GameObject effect;

	/// <summary>
	/// Type 8 luck-draw activity data, read once in Awake; its condition number is the liveness
	/// target and its id goes into claim requests.
	/// </summary>
	private LuckDrawActivityData cfgData;
	private bool finishedTodayTask;
	public List<GoldThreeDayItem> goldItemList = new List<GoldThreeDayItem>();

	void Awake()
	{
		cfgData = ManagerTemplate<RewardManager>.instance.GetLuckDrawActivityDataByType(8);
	}

	protected override void OnEnable ()
	{
		// Paired with the removal in OnDisable so only an enabled panel reacts to the event.
		PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "UPDATE_LUCK_DRAW_INFO", dateRefreshed, false, false);
		base.OnEnable ();
		RefreshPanel ();
        effect.SetActive(false);
	}
    public void RefreshPanel()
    {
        if (ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_gold != null)
        {
            currencyToltalCount.text = OTManager.Get("LuckDrawTotalCountTip", ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_gold.count_rew_all.ToString());
            timeTips.text = OTManager.Get("LuckDrawGoldTimeTip", ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_gold.times.ToString(),
                ManagerTemplate<RewardManager>.instance.GetFinishedLivenessCount().ToString(), cfgData.condition.number.ToString());  
            for (int i = 0; i < goldItemList.Count; i++)
            {
                // Cards take the data in reverse, e.g. with three entries card 0 shows data[2] and
                // card 2 shows data[0].
                goldItemList[i].SetInfo(ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_gold.data[ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_gold.data.Length - 1 - i]);
            }
        }
       
		// Orange when the manager allows claiming, blue otherwise; the branches below may still
		// change the label, enabled state and handler.
		btnGetReward.myType = ManagerTemplate<RewardManager> .instance.CanRewardThreeDayCold ? MyButtonMananger.MyButtonType.Orange : MyButtonMananger.MyButtonType.Blue;
		btnGetReward.setButtonLableByType (btnGetReward.myType, true);
		MyButtonMananger.Instance.initButton (btnGetReward,string.Empty);
		btnGetReward.isEnabled = true;
		if (ManagerTemplate<RewardManager>.instance.CanRewardThreeDayCold) 
		{	
			Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickGetReward;
			btnGetReward.mLabel.text = "领取钻石";
		}
		else 
		{
			// Today's goal counts as met when the finished liveness count reaches the condition
			// number.
			finishedTodayTask = ManagerTemplate<RewardManager>.instance.GetFinishedLivenessCount() >= cfgData.condition.number;
			if(finishedTodayTask)
			{
				btnGetReward.mLabel.text = "领取钻石";
                btnGetReward.setButtonLableByType(btnGetReward.myType, true);
				// OnClickGetReward rechecks the manager flag, so when only the liveness goal is
				// met the click shows a tip instead of sending a request.
				Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickGetReward;
			}
			else
			{
    			// When CheckOwnFunction(11) fails the button is disabled, though it still gets the
    			// go-to handler below.
    			if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(11))
    			{
    				btnGetReward.mLabel.text = "前往日常";
                    btnGetReward.setButtonLableByType(btnGetReward.myType, true);
    			}
    			else
    			{
    				btnGetReward.mLabel.text = "日常未开启";
    				btnGetReward.setButtonLableByType (btnGetReward.myType, false);
					btnGetReward.isEnabled = false;
    			}
				btnGetReward.myType = MyButtonMananger.MyButtonType.Blue;
				MyButtonMananger.Instance.initButton (btnGetReward,string.Empty);
				Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickGoToTask;
			}

		}
    }

	void Start () {
	
	}

	void OnDisable () {
		PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "UPDATE_LUCK_DRAW_INFO", dateRefreshed );
	}
	
	void dateRefreshed (params object[] args)
	{
		// args[0] must be a bool; a true value skips the refresh.
		bool rewardFlag = (bool)args [0];
		if(gameObject.activeInHierarchy && !rewardFlag)
		{
			RefreshPanel();
		}
	}
    IEnumerator PlayEffect()
    {
        // Turning the effect off for one frame and back on restarts it from the beginning.
        effect.SetActive(false);
        yield return null;
        if(effect)
        {
            effect.SetActive(true);
        }
        MusicManager.instance.rewardMusic();
    }
	void OnClickGetReward(GameObject go)
	{
        if (ManagerTemplate<RewardManager>.instance.CanRewardThreeDayCold)
        {
            LuckDrawActivityReq req = new LuckDrawActivityReq();
            req.id = (byte)cfgData.id;
            // Claim requests send Type 0 with this activity's id, where card requests send the
            // card's id as Type.
            req.Type = 0;
            ProtocolManager.instance.SendMessage(CommandCode.LUCK_DRAW_ACTIVITY_REQ, req);
            StartCoroutine(PlayEffect());
        }
        else
        {
            TipsManager.ShowTip(577);
        }
	}

	void OnClickGoToTask(GameObject go)
	{
		// Opens the task panel with argument "1", passing the daily activity panel path and funEx
		// "2" in the close parameters.
		if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(11))
		{
			CloseParam closeParam = new CloseParam();
			closeParam.name = "UI/Prefab/DailyActivity/DailyActivityPanel";
			closeParam.funEx = 2.ToString();
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Task/NewTaskPanel",true, "1",0,closeParam, 100, false);
		}
	}
}
