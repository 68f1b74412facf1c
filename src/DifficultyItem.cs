/*
 * One difficulty card (normal, elite or inferno) of a main-line dungeon inside
 * DramaDiffcultyPanel. SetData resets the open flag and gray state, stores the template and calls
 * UpdateView. UpdateView draws art, mode, remaining entries and stars, or a locked hint, and
 * returns whether the layer can be played. While enabled, the card redraws on
 * MAIN_LINE_DUNGEON_INFO_UPDATE. A click is forwarded to the owning panel unless the card is
 * locked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;


public class DifficultyItem : MonoBehaviour
{
    public UITexture bgTexture;
    public UITexture imgTexture;
    public UILabel txtExtraOutput;
    public UILabel txtMode;
    public UILabel txtFinshTimes;
    public UILabel txtOpenCondition;
    public UISprite imgResult;
    public UISprite imgModeBg;
    public UISprite imgLock;
    public UISprite imgSelect;
    //是否显示三个星星
    public List<UISprite> StarsList = new List<UISprite>();
    public DramaDiffcultyPanel diffPanel;
    public GameObject notOpen;

    public GrayItem grayItem;
    public GameObject XingXing;//星星是否显示

    /// <summary>
    /// The four arrays below are indexed by dungeonLayer - 1 (modeReqs by reqLayer - 1), so layers
    /// must be 1 to 3. Layer 2, for example, uses "精英模式", "FB_jq1_zi" and "F_gw2".
    /// </summary>
    private string[] modeStrs = { "[6bcfff]" + "普通模式" + "[-]", "[fd6eff]" + "精英模式" + "[-]", "[fff072]" + "炼狱模式" + "[-]" };
    private string[] modeReqs = { "普通", "精英", "炼狱" };
    private string[] modeBgs = { "FB_jq1_huang", "FB_jq1_zi", "FB_jq1_hong" };
    private string[] imgBgs = { "F_gw1", "F_gw2", "F_gw3" };

    /// <summary>
    /// Set true only in SetData and set false when UpdateView finds the prerequisite layer
    /// uncleared. A card only becomes open again through SetData.
    /// </summary>
    private bool mIsOpen;

    public Config.DungeonTemplate data;

    void Awake()
    {
        grayItem.ListIgnoreAdd(imgSelect.gameObject);
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick = OnClickSelect;
    }

    void OnEnable()
    {
        // Registered in OnEnable and removed in OnDisable, so hidden cards do not redraw.
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "MAIN_LINE_DUNGEON_INFO_UPDATE", OnTimesReset);
    }

    private void OnTimesReset(params object[] args)
    {
        UpdateView();
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "MAIN_LINE_DUNGEON_INFO_UPDATE", OnTimesReset);
    }

    public bool CompareValue(Config.DungeonTemplate toData)
    {
        // Compares template references, not field values.
        return data == toData;
    }

    public void SetSelect(Config.DungeonTemplate selectData)
    {
        SetSelect(selectData == data);
    }

    void SetSelect(bool isSelect)
    {
        imgSelect.gameObject.SetActive(isSelect);
    }

    void OnClickSelect(GameObject go)
    {
        // notOpen is shown only by UpdateView's locked branch, so locked cards ignore clicks.
        if (notOpen.activeSelf)
            return;

        diffPanel.SetSelectData(data, mIsOpen);
    }

    
    public bool UpdateView()
    {
       //背景图片
        bgTexture.mainTexture = ManagerTemplate<DungeonsManager>.instance.GetTexture(data.background[1]);
        imgTexture.mainTexture = ManagerTemplate<DungeonsManager>.instance.GetTexture(imgBgs[data.dungeonLayer - 1]);

        txtMode.text = modeStrs[data.dungeonLayer - 1];
        imgModeBg.spriteName = modeBgs[data.dungeonLayer - 1];

        // Server time is divided by 1000 so it can be compared with the window bounds below.
        long curSeconds = ManagerTemplate<TimeManager>.instance.CurServerTime() / 1000;
        XingXing.SetActive(false);
        //进入次数
        DungeonMainLineLayerResp resp = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(data.dungeonId, data.dungeonLayer);

        int curTimes = 0;
        if (resp != null)
        {
            curTimes = resp.times;
        }

        int totalTimes = data.enterCount;
        // Both bounds are exclusive. Take enterCount 3, window times 2, used times 1 and
        // extra_times 1: inside the window the label reads (5-2)/5 = "3/5", and outside it reads
        // "2/3".
        if (data.mainExtraTimesTime.startTime < curSeconds && curSeconds < data.mainExtraTimesTime.endTime)
        {
            if (resp != null)
            {
                curTimes += resp.extra_times;
            }

            totalTimes += data.mainExtraTimesTime.times;
        }

        //显示当前剩余挑战次数
        txtFinshTimes.text = (totalTimes - curTimes) + "/" + totalTimes;

        

        // Only the text after the first ';' is shown. Without a ';' the label keeps its earlier
        // text.
        string[] pass = data.passCondition.Split(';');
        if (pass.Length > 1)
        {
            txtExtraOutput.text = pass[1];
        }

        //通关后 未通关.
        if ((resp != null && resp.today_time != 0) || (resp != null && resp.my_time > 0))
        {
            notOpen.SetActive(false);
            imgResult.gameObject.SetActive(true);
            XingXing.SetActive(true);
            StarsList[0].gameObject.SetActive(true);
            StarsList[1].gameObject.SetActive(resp.my_time <= data.twoStarsTime);
            StarsList[2].gameObject.SetActive(resp.my_time <= data.threeStarsTime);

        }
        else
        {
            imgResult.gameObject.SetActive(false);

            //前置副本还没通过
            if (data.reqLayer == 0)//前置副本的 reqLayer 是 0
            {
                notOpen.SetActive(false);

            }
            else
            {//判断前置的 mytime是不是为0   ，为0 代表 没通过，不为0 代表 通关
                DungeonMainLineLayerResp lastResp = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(data.dungeonId, data.reqLayer);
                // The prerequisite counts as cleared when its own my_time is nonzero.
                if (lastResp != null && lastResp.my_time != 0)
                {
                    notOpen.SetActive(false);
                }
                else {
                    // Locked state: the count text is cleared, the card is grayed, and the hint
                    // names the required mode. For example, reqLayer 1 gives "通关 【<name> 普通】".
                    mIsOpen = false;

                    txtFinshTimes.text = string.Empty;
                    notOpen.SetActive(true);
                    grayItem.playGray(true);
                    txtOpenCondition.text = ColorConst.colorStringA + "通关 【" + data.dungeonName + " " + (modeReqs[data.reqLayer - 1]) + "】" + "[-]";
                    return false;
                }      
            }
        }

        return true;

    }

    /// <summary>
    /// Resets mIsOpen and gray before redrawing, because UpdateView only ever turns them toward the
    /// locked state.
    /// </summary>
    public bool SetData(Config.DungeonTemplate data)
    {
        mIsOpen = true;
        grayItem.playGray(false);
        this.data = data;
        return this.UpdateView();
    }

}
