/*
 * Drives the player status area: name, level, VIP label, HP bar, an experience bar that animates
 * large gains, a power label that counts toward its new value, the avatar image and the PK mode
 * button. updatePlayerInfo is the main input. It compares each call with the previous values in
 * last_exp, last_maxexp, last_lv and mPower, then either updates at once or animates.
 * Exp_IEnumerator and Update carry those animations across frames. Button handlers open panels or
 * send notifications, and the event listeners live only between OnEnable and OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
public class PlayerInfoMenuGroup:MonoBehaviour {
	public UISprite iconSelfHead;
    public UITexture iconSelfHead2;
	public UILabel txtPlayerName;
	public UILabel txtSelfLV;
	public UILabel txtSelfVip;
    public UISlider barEXP;
    public UILabel txtEXP;
    public GameObject nSliderEff;
    public UISlider barSelfHP;
    public UILabel txtSelfHP;
    public RollNumController rollPower;
    public UILabel txtPower;
    private int mPower = 0;
    public UIButton btnVIP;
    public UIButton btnPKMode;
	public PKModeView pkmode;
	public BuffInfoView buffinfoView;
	public UIToggle toggleBuffPlace;
	public GameObject buffDescribe;
    public UIButton btnCharge;
    public UILabel txtMoney;


    public TaskShortcutInfo taskShortcutInfo;
    public UIButton btnMall1;
    public GameObject mall1Effect;
    public UIButton btnMall2;
    public ClonePrefab nBuySta;
    public UIButton nPower;
    public GameObject GetPos;
    public GameObject nextOpenFun;
    NextFunctionOpenView nextFunctionOpenView;
    /// <summary>
    /// With isShow false the node is hidden and nothing else changes. Otherwise the view is taken
    /// from the pool under nextOpenFun on first use and given fmId.
    /// </summary>
    public void nextOpenFunShow(int fmId,bool isShow = true)
    {
        if (!isShow)
        {
            nextOpenFun.SetActive(false);
            return;
        }
        nextOpenFun.SetActive(isShow);
        if (nextFunctionOpenView == null)
        {
            // 容错
            GameObject nGo = Pool.Get(ResConfig.NEXT_FUNCTION_MAIN_VIEW, nextOpenFun.transform);
            nextFunctionOpenView = nGo.GetComponent<NextFunctionOpenView>();
            nextFunctionOpenView.setInfo(fmId);
        }
        nextFunctionOpenView.setInfo(fmId);
    }
    /// <summary>
    /// Hooks up the click handlers; btnVIP is routed to the recharge panel handler.
    /// </summary>
    void Start() {
        Pool.GetComponent<UIEventListener>(btnPKMode).onClick = OnClickbtnPKMode;
		Pool.GetComponent<UIEventListener>(btnVIP).onClick = OnClickbtnCharge;
        Pool.GetComponent<UIEventListener>(btnMall1).onClick = OnClickbtnMall1;
        Pool.GetComponent<UIEventListener>(btnMall2).onClick = OnClickbtnMall2;
        Pool.GetComponent<UIEventListener>(nPower).onClick = OnClickbtPower;
		txtPlayerName.text = PlayerManager.me.nick_name;
        CheckChargeButton();

		buffinfoView.UpdateBuffInfo(ManagerTemplate<PlayerManager>.instance.MyBuff());
        nSliderEff.SetActive(false);
        ManagerTemplate<UIManager>.instance.NextFunction();
    }
    private void OnEnable()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "REALIVE", OnRealive);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", OnSeneEntered);
        EventManager.instance.AddEventListener(EventManager.instance, SDKManager.UPLOAD_IMAGE_COMPLETE, _UploadImageComplete);
    }
    /// <summary>
    /// Removes exactly the listeners added in OnEnable, so a disabled group receives none of these
    /// events.
    /// </summary>
    private void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "REALIVE", OnRealive);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", OnSeneEntered);
        EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.UPLOAD_IMAGE_COMPLETE, _UploadImageComplete);
    }
    /// <summary>
    /// Acts only after a REALIVE event. The first scene entry that follows opens the power panel
    /// when the scene id is one of two fixed ids, and the flag is cleared either way.
    /// </summary>
    private void OnSeneEntered(params object[] args){
        bool checkShowPowerpanel = false;
        if (isRealive)
        {
            SceneTemplate sceneTemp = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
            if (sceneTemp != null)
            {
                if(sceneTemp.sceneId == 1010001 || sceneTemp.sceneId == 1010002 )
                {
                    checkShowPowerpanel = true;
                }
            }

            if (checkShowPowerpanel)
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Reward/PowerPanel");
            }
            isRealive = false;
        }
    }
    private bool isRealive = false;
    private void OnRealive(params object[] args){
        isRealive = true;
    }
    private void OnClickbtPower(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Reward/PowerPanel");
    }
    private void OnClickbtnMall1(GameObject go)
    {
        mall1Effect.SetActive(false);
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mall/ShopPanel", true, "1");
    }
    private void OnClickbtnMall2(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mall/ShopPanel", true, "0");
    }
    public void CheckChargeButton()
    {
        // Only ever shows the charge button, once the first-recharge panel can no longer be
        // opened; it never hides it.
        if (!ManagerTemplate<GiftManager>.instance.CanOpenFirstRechargePanel() && btnCharge != null && !this.btnCharge.gameObject.activeInHierarchy)
        {
            this.btnCharge.gameObject.SetActive(true);
        }
    }
    private void OnClickbtnCharge(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel");

    }
    private void OnClickbtnVIP(GameObject go)
    {
        Facade.Instance.SendNotification("vip_show_panels");
    }
    private void _UploadImageComplete(params object[] args)
    {
        if (PlayerManager.me != null)
        {
            UpdateSelfICON(PlayerManager.me);
        }
    }

    /// <summary>
    /// Shows the default head texture at once, then replaces it with a download when icon_url
    /// starts with "http".
    /// </summary>
    public void UpdateSelfICON(PlayerAllInfo playerData)
    {
        iconSelfHead2.mainTexture = Pool.GetPrefab("UI/Texture/HeadImage/"+ManagerTemplate<PlayerManager>.instance.GetDefaultIconUrl()) as Texture;
        
        if (playerData.icon_url.StartsWith("http"))
        {
            StartCoroutine(_ShowWebImage(playerData.icon_url));
        }
    }
    private IEnumerator _ShowWebImage(string url)
    {
        
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);
        // The component may be destroyed while the download is pending, so the texture is assigned
        // only if it still exists.
        if (iconSelfHead2)
        {
            
            iconSelfHead2.mainTexture = texture;
        }
        www.Dispose();
        www = null;
    }

    private Texture GetTexture(string name)
    {
        return Pool.GetPrefab("UI/Texture/Main/" + name) as Texture;
    }
	public void RefreshPKModeBtnState()
	{

        // The button is visible only while the current mode number is at most
        // PKModeManager.PKMode.ALL.
        btnPKMode.gameObject.SetActive(ManagerTemplate<PKModeManager>.instance.CurrentMode <= (int)PKModeManager.PKMode.ALL);
    }
    private void OnClickbtnPKMode(GameObject go)
    {

        PlayerChangeModeReq req = new PlayerChangeModeReq();

        byte startPos = ManagerTemplate<PKModeManager>.instance.CurrentMode;
        // Modes above 10 cannot be switched from here; they only show a tip.
        if (startPos > 10)
        {
            TipsManager.ShowTip(1120);
            return;
        }
        if (ManagerTemplate<PKModeManager>.instance.canChangeModeTime > ManagerTemplate<TimeManager>.instance.CurServerTimeSec())
        {
            long cd = ManagerTemplate<PKModeManager>.instance.canChangeModeTime - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            // Remaining cooldown in seconds, rounded up to whole minutes for the tip: 61 s gives
            // (61 + 59) / 60 = 2, and 60 s gives 1.
            string[] args = { ((cd + 59) / 60).ToString() };
            TipsManager.ShowTip(1121, args);
            return;
        }
        // Walks forward from the current mode, wrapping at the end. It sends a change request for
        // the first mode that has state 1 and a number of at most 10, and stops without a request
        // on reaching the current mode again. If the current mode is not in the list, FindIndex
        // gives -1 and the search starts at the list head.
        int index = ManagerTemplate<PKModeManager>.instance.pkmodeList.FindIndex(t => t.no == startPos);
        int count = ManagerTemplate<PKModeManager>.instance.pkmodeList.Count;
        PlayerModes preset;
        while (true)
        {
            preset = ManagerTemplate<PKModeManager>.instance.pkmodeList[++index % count];
            if (preset.no == startPos)
                break;
            if (preset.state == 1 && preset.no <= 10)
            {
                req.new_mode = preset.no;
                Facade.Instance.SendNotification(PKModeCommand.NAME, req, "PKMODE_CHANGE_MODE");
                break;
            }
        }
    }
    public int test1 = 175;
    public int test2 = 1280;

    float nTime = 1f;
    /// <summary>
    /// Animates a gain of exp points from the previous values (last_exp out of last_maxexp) toward
    /// data. Each frame advances ceil(exp * deltaTime / nTime), so the whole gain takes about nTime
    /// seconds. For example, exp 600 at deltaTime 0.02 moves 12 per frame over about 50 frames.
    /// </summary>
    IEnumerator Exp_IEnumerator(long exp,PlayerAllInfo data)
    {
        long betweenExp = exp;
        _maxexpinfo = last_maxexp;
        LastProcess = last_exp;
        nSliderEff.SetActive(true);
        isUping = true;
        while (betweenExp > 0)
        {
            if (LoopChecker.CheckBreaker("PlayerInfoMenuGroup.Exp_IEnumerator"))
                break;
            int loop = (int)Math.Ceiling(exp * Time.deltaTime / nTime);
            betweenExp -= loop;
            LastProcess += loop;
            // Crossing the old level's maximum wraps progress to 0 and switches the cap to the new
            // max_exp. A level-up therefore shows the bar filling, emptying and refilling.
            if (LastProcess >= _maxexpinfo)
            {
                LastProcess = 0;
                barEXP.value = 0;
                txtEXP.text = GetExpPrecent(LastProcess, data.max_exp);
                _maxexpinfo = data.max_exp;

            }
            barEXP.value = (float)(LastProcess) / (float)_maxexpinfo;
            txtEXP.text = GetExpPrecent(LastProcess, data.max_exp);
            nSliderEff.transform.localPosition = new Vector3(test1 + test2 * barEXP.value,79, 0);
            // On the last step the bar snaps to the exact data.exp, the effect hides, and isUping
            // is cleared so direct updates can resume.
            if (betweenExp <= 0)
            {
                LastProcess = data.exp;
                barEXP.value = (float)(LastProcess) / (float)data.max_exp;
                txtEXP.text = GetExpPrecent(LastProcess, data.max_exp);
                nSliderEff.transform.localPosition = new Vector3(190 + 340 * barEXP.value, -193, 0);
                nSliderEff.SetActive(false);
                isUping = false;
                break;
            }
            yield return 0;
        }
    }
    /// <summary>
    /// Formats a percentage with two decimals: 250 of 1000 gives "25.00%". A zero maximum gives an
    /// empty string.
    /// </summary>
    private string GetExpPrecent(long curExp,long maxExp)
    {
        string _percent = string.Empty;
        if (maxExp != 0)
        {
            _percent = (((float)curExp / (float)maxExp) * 100).ToString("f2") + "%";
        }
        return _percent;
    }
	long last_exp = -1;
	long last_maxexp = -1;
	/// <summary>
	/// Snapshot from the previous update, used to measure gains; -1 means no update has been seen
	/// yet.
	/// </summary>
	long _maxexpinfo = -1;
	int last_lv = -1;
    long LastProcess = 0;
    /// <summary>
    /// True while Exp_IEnumerator runs; direct bar writes are skipped meanwhile.
    /// </summary>
    bool isUping = false;
    Coroutine expRoutine = null;
    public void updatePlayerInfo(PlayerAllInfo data)
    {
        if (data == null)
        {
            return;
        }

        barSelfHP.value = (float)data.hp / (float)data.hp_lim;
        txtSelfHP.text = data.hp.ToString();
        // The first update has nothing to compare against, so it sets the bar directly.
        if (last_exp == -1 && !isUping)
        {
            barEXP.value = (float)data.exp / (float)data.max_exp;
            txtEXP.text = GetExpPrecent(data.exp, data.max_exp);
        }
        else
        {
            
            long exp = 0;
            if (data.lv == last_lv)
            {
                // Same level: the gain is the exp difference, animated only if it is above a tenth
                // of max_exp. With max_exp 1000, a gain of 150 animates and a gain of 80 does not.
                exp = data.exp - last_exp;
                if (exp * 10 > data.max_exp)
                {
                    // A running animation is stopped before a new one starts, so only one
                    // coroutine writes the bar.
                    if (expRoutine != null) StopCoroutine(expRoutine);
                    expRoutine = StartCoroutine(Exp_IEnumerator(exp, data));
                }else
                {
                    if (!isUping)
                    {
                        barEXP.value = (float)data.exp / (float)data.max_exp;
                        txtEXP.text = GetExpPrecent(data.exp, data.max_exp);
                    }
                }
            }
            else if(data.lv - 1 == last_lv)
            {
                // One level up: the gain is what was left of the old level plus the new exp.
                // last_maxexp 1000, last_exp 900 and exp 50 give 150, which is compared with a
                // tenth of the old maximum.
                exp = last_maxexp - last_exp + data.exp;
                if (exp * 10 > last_maxexp)
                {
                    if (expRoutine != null) StopCoroutine(expRoutine);
                    expRoutine = StartCoroutine(Exp_IEnumerator(exp, data));
                }
                else
                {
                    if (!isUping)
                    {
                        barEXP.value = (float)data.exp / (float)data.max_exp;
                        txtEXP.text = GetExpPrecent(data.exp, data.max_exp);
                    }
                }
            }else
            {
                // Any other level change, such as several levels at once, always animates with the
                // same gain formula.
                exp = last_maxexp - last_exp + data.exp;
                if (expRoutine != null) StopCoroutine(expRoutine);
                expRoutine = StartCoroutine(Exp_IEnumerator(exp, data));
            }
          
        }

        // Stored after the comparison, so the next call measures from this one.
        last_exp = data.exp;
        last_maxexp = data.max_exp;
        last_lv = data.lv;

        txtPlayerName.text = data.nick_name;
        txtSelfLV.text = data.lv.ToString();
        if (PlayerManager.me.vip == 98)
        {
            txtSelfVip.text = "VIP体验";
        }
        else
        {
            txtSelfVip.text = "VIP" + data.vip.ToString();
        }

        
        // mPower 0 means no power has been shown yet, so the label starts counting at once. A
        // later rise waits 3.5 seconds first; a drop counts immediately.
        if (mPower == 0)
        {
            mPower = data.power;
            SetLabelHint(PlayerManager.me.power);
        }
        else if (mPower != data.power)
        {
            if (mPower < data.power)
            {
                StartCoroutine(UpdatePower());
            }
            else
            {
                SetLabelHint(PlayerManager.me.power);
            }
            mPower = data.power;
        }
    }
    IEnumerator UpdatePower()
    {
        yield return new WaitForSeconds(3.5f);
        SetLabelHint(PlayerManager.me.power);
    }
    /// <summary>
    /// Hides the rolling number and writes the final power, or "0" when there is no player.
    /// </summary>
    public void OnRollPowerFinish()
    {
        rollPower.gameObject.SetActive(false);
        txtPower.text = PlayerManager.me == null ? "0" : PlayerManager.me.power.ToString();
    }
    int cachedAddNum = -1;
    public int frameCount = 10;
    /// <summary>
    /// Starts the label count with a step of ceil((target - shown) / frameCount). From 1000 to 1250
    /// with frameCount 10, the step is 25 per frame over 10 frames; from 1250 to 1000, it is -25.
    /// txtPower.text must hold an integer.
    /// </summary>
    private void SetLabelHint(int addnum)
    {
        cachedAddNum = addnum;
        isStartHint = true;
        interval = Mathf.CeilToInt((float)(cachedAddNum - int.Parse(txtPower.text)) / frameCount);
    }

    bool isStartHint = false;
    int interval = 0;
    void Update()
    {
        if (isStartHint)
        {
            if (txtPower.text == cachedAddNum.ToString())
                isStartHint = false;
            else
            {
                int shownPower = int.Parse(txtPower.text);
                shownPower += interval;
                // Clamps the last step so the label lands on the target instead of passing it.
                // Once the text equals the target, the count stops.
                if ((interval >= 0 && shownPower > cachedAddNum) || (interval <= 0 && shownPower < cachedAddNum))
                    shownPower = cachedAddNum;
                txtPower.text = shownPower.ToString();
            }
        }
    }
}
