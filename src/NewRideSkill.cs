/*
 * Mount skill upgrade panel. Init numbers the skill table rows of the player's career and places
 * the player at position lv + (stage - 1) * getNumCount(). It sums the attributes of every row up
 * to that position, finds the next row, and works out its bound-gold cost and the day's remaining
 * upgrades. CreateShowSkill and CreateSkillBt then draw a seven-slot carousel and seven skill
 * columns from what Init collected. The PlayFun coroutine, started in OnEnable, plays back the
 * responses that UpdateData(true) queued. It shifts the carousel, flies the new skill icon and
 * rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;

public class NewRideSkill : UIViewBase
{
    public UILabel nLifeLab;
    public UILabel nProLab;
    public NewRideSkillBt nTempRideBt;

    public UILabel nZhanLiLab;

    #region  ------------阶-----------------
    public UILabel nItemNumLab;//金币数量
    public NewRideSkillShow nTempRideSkillShow; //坐骑技能栏，用于装脚的克隆

    public UILabel nLv;//等级
    public UILabel nSkillName;// 技能名称 当前的就显示 nextDMS
    public UILabel nSkillPro;// 大阶 当前的就显示 nextDMS
    #endregion

    /// <summary>
    /// Position of the current level among the player's career rows, as computed in Init; the
    /// carousel is centred on it.
    /// </summary>
    int mCurCount = 0;//总级数
    /// <summary>
    /// Row at position mCurCount + 1, or null at the top level; ChangeShow and ClickUp read it.
    /// </summary>
    DataMountSkill mNextDMS = null; //下一级数据
    public UISprite nItemSpr;
    public GameObject FlyItemPos; //坐骑脚克隆的目标位置
    /// <summary>
    /// 0 when there is no next upgrade or it cannot be paid for, 2 when bound gold covers it;
    /// ClickUp sends it as the notification body.
    /// </summary>
    byte curType; //默认 满足了bg的升级
    public GameObject nFullObject;
    public GameObject nDec; //当前的等级描述

    /// <summary>
    /// Attribute totals up to the current level, keyed by description; ClearDecPro reseeds it on
    /// every Init.
    /// </summary>
    private Dictionary<string,MountSkillShowData> mDecPro = new Dictionary<string, MountSkillShowData>();//属性描述
    /// <summary>
    /// Attributes of the next row only, used to print the gain in brackets after each total.
    /// </summary>
    private Dictionary<string, MountSkillShowData> mDecProNex = new Dictionary<string, MountSkillShowData>();//属性描述

    List<NewRideSkillBt> mRideBtList = new List<NewRideSkillBt>(); //多列显示
    List<NewRideSkillShow> mRideSkillShow = new List<NewRideSkillShow>();//多行显示
    /// <summary>
    /// Rows keyed by position from mCurCount - 3 to mCurCount + 4; CreateShowSkill reads mCurCount
    /// - 2 to mCurCount + 4.
    /// </summary>
    Dictionary<int, DataMountSkill> mDataMountSkillList = new Dictionary<int, DataMountSkill>();   //连贯的技能id  包含前2后5
    /// <summary>
    /// Active skills of rows at or before the current position, keyed by skill id; Init adds to it
    /// without clearing it.
    /// </summary>
    Dictionary<string, DataMountSkill> mMountSkillType = new Dictionary<string, DataMountSkill>(); //每一阶段不同技能id   激活过的物品
    /// <summary>
    /// First row seen for each active skill id across the whole table, for the player's career or
    /// any career; cleared and refilled by every Init.
    /// </summary>
    Dictionary<string, DataMountSkill> mAllSkilType = new Dictionary<string, DataMountSkill>();  //不同技能id  未激活过的物品
    /// <summary>
    /// Response the panel currently shows; PlayFun compares queued responses with it to skip those
    /// with the same level and stage.
    /// </summary>
    private NetProtocol.QueryMountSkillResp mCurQmsr = null;
    /// <summary>
    /// Upgrade responses waiting to be animated, oldest first.
    /// </summary>
    private List<NetProtocol.QueryMountSkillResp> mQueryMountSkillResps = new List<NetProtocol.QueryMountSkillResp>();

    
    /// <summary>
    /// Indexed by stage to build the level label, so stages 0 to 12 have text.
    /// </summary>
    string[] Buf = { "零","一", "二", "三", "四", "五", "六", "七", "八", "九", "十" ,"十一","十二"};

    public UIButton nClickUp;
    public GameObject[] nEffectList = new GameObject[2];

    /// <summary>
    /// Moves every carousel slot one place left. If the next row grants an active skill, its icon
    /// then flies from slot 3, the centre of the seven, to a skill column. The column is the number
    /// of unlocked skill ids enumerated before a match. An id not yet in mMountSkillType therefore
    /// ends at that count: two unlocked skills and no match give column 2, the first free one. The
    /// result is clamped to the last column.
    /// </summary>
    public void ChangeShow()
    {
        for (int i = 0; i < mRideSkillShow.Count; ++i)
        {
            if (mRideSkillShow[i])
            {
                mRideSkillShow[i].ChangePos();
            }
        }
        if (mNextDMS != null && mNextDMS.activeSkill.Count > 0 && mNextDMS.activeSkill[0].skillId != string.Empty && mNextDMS.activeSkill[0].skillId != "0")
        {
            int x = 0;
            foreach (var item in mMountSkillType)
            {
                if (item.Key == mNextDMS.activeSkill[0].skillId)
                {
                    break;
                }
                x++;
            }
            if (x >= mRideBtList.Count)
            {
                x = mRideBtList.Count - 1;
            }
            FlyItem fi = UIManager.instance.createFlyItem();
            fi.nSpr.atlas = nTempRideSkillShow.nSkillSpr.atlas;
            fi.SetInfo(mRideSkillShow[3].gameObject, mRideBtList[x].gameObject, mNextDMS.pannelResId, string.Empty,FlyItemPos);
        }
    }


    public void ClickUp()
    {
        // Sends MOUNT_SKILL_UP only when Init found the cost payable. The daily cap is
        // timesLimit[0], plus timesLimit[vip] for VIP levels 1 to 20; a VIP level above 20 counts
        // as 0. If at most one upgrade remained, this click uses it, so the button is disabled.
        // Example: a cap of 5 with 4 used leaves 1, and the button turns off.
        if (curType != 0)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, curType, "MOUNT_SKILL_UP");
            int n = mNextDMS.timesLimit[0].times;
            int vipLv =(int)PlayerManager.me.vip;
            if (vipLv > 20)
                vipLv = 0;
            if(vipLv > 0)
                n += mNextDMS.timesLimit[vipLv].times;
            if (n - ManagerTemplate<MountManager>.instance.nQMSR.times <= 1)
            {
                nClickUp.isEnabled = false;
            }
        }
        else
        {
            TipsManager.ShowTip("你的绑定金币不足,无法升级");
        }
    }

    /// <summary>
    /// Drops any queued responses and rebuilds at once from the manager's current response.
    /// </summary>
    public void AnimOver()
    {
        UpdateData(false);
    }

    /// <summary>
    /// Activates only the effect at index type; any index outside the array, such as 100, hides
    /// them all.
    /// </summary>
    void SetEffect(int type)
    {
        for (int i = 0; i < nEffectList.Length; i++)
        {
            nEffectList[i].SetActive(type == i);
        }
    }

    /// <summary>
    /// Scales PlayFun's waits by the backlog: 1 with zero or one response queued, 0.25 with four.
    /// </summary>
    float TimeCell()
    {
        float t = 1;
        if (this.mQueryMountSkillResps.Count > 0)
        {
            t = 1.0f / this.mQueryMountSkillResps.Count;
        }
           
        return t;
    }

    /// <summary>
    /// Loops for as long as the coroutine runs, checking the queue every frame. _time restarts
    /// whenever the queue empties and is only lowered while draining, so a growing backlog speeds
    /// playback up but a shrinking one does not slow it. For each response it keeps, it plays
    /// effect 0 and waits 1 × _time. It then shifts the carousel, waits 0.4 × _time and rebuilds
    /// from that response. After the last response it waits 0.5 s and shows effect 1; otherwise all
    /// effects are hidden.
    /// </summary>
    IEnumerator PlayFun()
    {
        while (true)
        {
            float _time = TimeCell();
            while (this.mQueryMountSkillResps.Count > 0)
            {
                if (_time > TimeCell())
                {
                    _time = TimeCell();
                }
                DaltaVo.Log("time=" + _time, string.Empty);
                var qmsr = this.mQueryMountSkillResps[0];
                this.mQueryMountSkillResps.RemoveAt(0);
                bool isContiue = true;

                if (this.mCurQmsr != null)
                {
                    // Same level and stage means nothing visible changed, so the response is
                    // dropped without animation.
                    if (this.mCurQmsr.lv == qmsr.lv && this.mCurQmsr.stage == qmsr.stage)
                    {
                        isContiue = false;
                    }
                }
                if (isContiue)
                {
                    SetEffect(0);
                    yield return new WaitForSeconds(1 * _time);
                    ChangeShow();
                    yield return new WaitForSeconds(0.4f * _time);
                    this.Init(qmsr);
                    this.CreateSkillBt();
                    this.CreateShowSkill();

                    if (mQueryMountSkillResps.Count == 0)
                    {
                        yield return new WaitForSeconds(0.5f);
                        SetEffect(1);
                    }
                    else
                    {
                        SetEffect(100);
                    }

                }
                
                // Yields one frame between responses.
                yield return 0;
            }


            yield return 0;
        }
    }

    

    /// <summary>
    /// true queues the manager's current response for PlayFun. false discards the queue and
    /// rebuilds immediately, but only if the manager has a response.
    /// </summary>
    public void UpdateData(bool isGo = true)
    {
        if (isGo)
        {
            this.mQueryMountSkillResps.Add(ManagerTemplate<MountManager>.instance.nQMSR);
        }
        else
        {
            this.mQueryMountSkillResps.Clear();
            if (ManagerTemplate<MountManager>.instance.nQMSR != null)
            {
                this.Init();
                this.CreateSkillBt();
                this.CreateShowSkill();
            }
            

        }
    }

    private void OnEnable()
    {
        nProLab.spacingY = 14;
        // Starts the playback loop, then draws the current state without animation.
        StartCoroutine(PlayFun());
        UpdateData(false);
        SetEffect(1);
    }

    /// <summary>
    /// Fills seven slots with rows mCurCount - 2 to mCurCount + 4, so slot 2 holds the current
    /// level and slot 3 the next. Positions with no row pass null. Slots are cloned from the hidden
    /// template on first use and then reused. Each slot goes back to the template position before
    /// SetInfo, because slot 0's position becomes the shared start that the others are offset from.
    /// </summary>
    void CreateShowSkill()
    {
        nTempRideSkillShow.gameObject.SetActive(false);
        for (int j = 0; j < mRideSkillShow.Count; ++j)
        {
            mRideSkillShow[j].Clear();
        }

        for (int i = 0; i < 7; ++i) //多行显示
        {
            DataMountSkill dms = null;
            if (mDataMountSkillList.ContainsKey(mCurCount + i-2))
            {
                dms = mDataMountSkillList[mCurCount+i-2];
            }

            if (i >= mRideSkillShow.Count)
            {
                Vector3 slotPos = nTempRideSkillShow.gameObject.transform.localPosition;
                slotPos.x = slotPos.x + i * 120;
                GameObject g = GameObject.Instantiate(nTempRideSkillShow.gameObject);
                NewRideSkillShow sb = g.GetComponent<NewRideSkillShow>();
                g.transform.parent = nTempRideSkillShow.gameObject.transform.parent;
                g.transform.localScale = nTempRideSkillShow.gameObject.transform.localScale;
                g.transform.localPosition = slotPos;
                mRideSkillShow.Add(sb);
            }
            mRideSkillShow[i].gameObject.transform.localPosition = nTempRideSkillShow.gameObject.transform.localPosition;
            mRideSkillShow[i].gameObject.SetActive(true);
            mRideSkillShow[i].SetInfo(i,7,dms);
        }
    }

    /// <summary>
    /// 多列显示
    /// </summary>
    public void CreateSkillBt()
    {
        

        // Fills seven columns: first the unlocked skills, then locked skills from mAllSkilType
        // drawn black, then empty columns. The locked skills are taken from the same index on.
        // Example: 2 unlocked and 5 known skills give normal columns 0–1, black columns 2–4 from
        // mAllSkilType entries 2–4, and empty columns 5–6. New columns are cloned from the hidden
        // template, 115 units apart.
        nTempRideBt.gameObject.SetActive(false);
        for (int i = 0; i < mRideBtList.Count; ++i)
        {
            mRideBtList[i].Clear();
        }
        List<string> list =new List<string>(mAllSkilType.Keys);
        List<string> list2 = new List<string>(mMountSkillType.Keys);
        for (int i = 0; i < 7; i++)
        {
            if (i >= mRideBtList.Count)
            {
                Vector3 t = nTempRideBt.gameObject.transform.localPosition;
                t.x =t.x + i * 115;
                GameObject g = GameObject.Instantiate(nTempRideBt.gameObject);
                NewRideSkillBt sb = g.GetComponent<NewRideSkillBt>();
                g.transform.parent = nTempRideBt.gameObject.transform.parent;
                g.transform.localScale = nTempRideBt.gameObject.transform.localScale;
                g.transform.localPosition = t;
                mRideBtList.Add(sb);
            }


            mRideBtList[i].gameObject.SetActive(true);
            if (mMountSkillType.Count > i)
            {
                mRideBtList[i].SetInfo(mMountSkillType[list2[i]]);
            }
            else
            {
                if(mAllSkilType.Count>i)
                {
                    mRideBtList[i].SetInfo(mAllSkilType[list[i]], true);
                }
                else
                {
                    mRideBtList[i].SetInfo(null);
                }
            }
        }

    }

    /// <summary>
    /// Counts the rows at the start of the table whose stage is 1, stopping at the first other
    /// stage, and adds one. Init uses this as the number of positions per stage. Example: 10
    /// leading stage-1 rows give 11, so stage 2 level 3 is position 3 + 1 × 11 = 14.
    /// </summary>
    private int getNumCount()
    {
        int c = 0;
        for (int i = 0; i < ManagerTemplate<MountManager>.instance.nMountSkillTbl.data.Count; i++)
        {
            var dms = ManagerTemplate<MountManager>.instance.nMountSkillTbl.data[i];
            if (dms.stage == 1)
            {
                c++;
            }
            else
            {
                break;
            }
        }
        return c + 1; 
    }

    /// <summary>
    /// Uses q when given, else the manager's response. With neither, only mNextDMS is reset and the
    /// labels keep their old text.
    /// </summary>
    private void Init(NetProtocol.QueryMountSkillResp q = null)
    {
        NetProtocol.QueryMountSkillResp qmsr = ManagerTemplate<MountManager>.instance.nQMSR;
        mNextDMS = null;
        if (q != null)
        {
            qmsr = q;
        }
        if (qmsr == null)
        {
            return;
        }
        mCurQmsr = qmsr;

        nZhanLiLab.text = qmsr.power.ToString();

        int lv = qmsr.lv;
        int stage = qmsr.stage;

        mAllSkilType.Clear();
        mDataMountSkillList.Clear();

        nProLab.text = string.Empty;
        mDecProNex.Clear();

        nLv.text = Buf[stage] + "阶" + lv + "级";
        nSkillName.text = string.Empty;
        nSkillPro.text = string.Empty;

        ClearDecPro();
        int count = lv + (stage - 1) * getNumCount();
        mCurCount = count;
        // zhunuId is the 1-based position among rows of the player's own career; rows of other
        // careers keep the previous value.
        int zhunuId = 0;
        DataMountSkill dmscfg;
        for (int i = 0; i < ManagerTemplate<MountManager>.instance.nMountSkillTbl.data.Count; i++)
        {
            dmscfg = ManagerTemplate<MountManager>.instance.nMountSkillTbl.data[i];
            if (dmscfg.career == PlayerManager.me.career)
            {
                zhunuId++;
            }

            // Keeps a window of positions around the current one for the carousel; position count
            // + 1 is the next upgrade.
            if (zhunuId >= count - 3 && zhunuId <= count + 4)
            {
                mDataMountSkillList[zhunuId] = dmscfg;
                if (zhunuId == count+1)
                {
                    mNextDMS = dmscfg;
                }
            }
            // The next row's attributes and name feed the gain text; rows for CAREER_UNLIMITED
            // count here too.
            if (dmscfg.career == PlayerManager.me.career || dmscfg.career == ConfigGroup.CAREER_UNLIMITED)
            {
                if (count+1 == zhunuId)
                {
                    for (int j = 0; j < dmscfg.showAttr.Count; j++)
                    {
                        mDecProNex[dmscfg.showAttr[j].dec] = dmscfg.showAttr[j];
                    }
                    nSkillName.text = dmscfg.name;
                }
            }
            if (dmscfg.career == PlayerManager.me.career || dmscfg.career == ConfigGroup.CAREER_UNLIMITED)
            {
                if (dmscfg.activeSkill.Count > 0 && dmscfg.activeSkill[0].skillId != string.Empty && dmscfg.activeSkill[0].skillId != "0")
                {
                    if (!mAllSkilType.ContainsKey(dmscfg.activeSkill[0].skillId))
                    {
                        mAllSkilType[dmscfg.activeSkill[0].skillId] = dmscfg;
                    }
                }
                
            }

            if (dmscfg.career == PlayerManager.me.career || dmscfg.career == ConfigGroup.CAREER_UNLIMITED)
            {

                // Rows at or before the current position add to the totals. A description already
                // in mDecPro adds its min and max to the stored entry; a new description is
                // inserted as is.
                if (zhunuId <= count)
                {
                    if (dmscfg.activeSkill.Count > 0 && dmscfg.activeSkill[0].skillId != string.Empty && dmscfg.activeSkill[0].skillId != "0")
                    {
                        mMountSkillType[dmscfg.activeSkill[0].skillId] = dmscfg;
                    }
                    
                    for (int j = 0; j < dmscfg.showAttr.Count; j++)
                    {
                        if (mDecPro.ContainsKey(dmscfg.showAttr[j].dec))
                        {
                            MountSkillShowData msd = mDecPro[dmscfg.showAttr[j].dec];
                            msd.typeMin += dmscfg.showAttr[j].typeMin;
                            msd.typeMax += dmscfg.showAttr[j].typeMax;
                        }
                        else
                        {
                            mDecPro[dmscfg.showAttr[j].dec] = dmscfg.showAttr[j];
                        }
                    }
                }
            }
        }

        // Builds one line per attribute with NGUI colour tags. A typeMax below 0 prints a single
        // value; otherwise a min-max range is printed. When the next row has the same attribute,
        // its values follow in brackets as the gain.
        foreach (var item in mDecPro)
        {
            nProLab.text += "[f4a100]" + item.Key + "：[-]" + "[" + "ffffb2" + "]" + item.Value.typeMin + "[-]";
            if (item.Value.typeMax >= 0)
            {
                nProLab.text +="[ffffb2]-[-]" + "[" + "ffffb2" + "]" + item.Value.typeMax + "[-]";
            }
            if (mDecProNex.ContainsKey(item.Key))
            {
                nSkillPro.text += "[f4a100]" + item.Key + "：[-]" + "[" + "ffffb2" + "]" + mDecProNex[item.Key].typeMin;
                nProLab.text += "[44fd6c](+" + mDecProNex[item.Key].typeMin;
                if (mDecProNex[item.Key].typeMax >= 0)
                {
                    nSkillPro.text += "-" + mDecProNex[item.Key].typeMax + "[-]";
                    nProLab.text += "-" + mDecProNex[item.Key].typeMax;
                }
                nProLab.text += ")";
                nSkillPro.text += "  ";
            }
            nProLab.text += "\n";
            
        }


        if (mNextDMS != null)
        {
            nSkillPro.text = mNextDMS.proOneDes;
        }
        else
        {
            nSkillPro.text = "已满级";
        }

        //---------------  阶 -----------------------
        nItemSpr.spriteName = string.Empty;
        bool lack = true; //金币不足
        curType = 0;
        if (mNextDMS != null)
        {
            nFullObject.SetActive(true);
            nDec.SetActive(false);
            // The cost is bindGold[times], where times counts the upgrades already made today;
            // once times reaches the list length, the last entry is used. Example: with [100, 200,
            // 300], times 1 costs 200 and times 5 costs 300. The cost shows red and turns green,
            // with curType 2, only when coin covers it.
            if (mNextDMS.bindGold.Count != 0)
            {
                if (lack)
                {
                    int i = mNextDMS.bindGold[mNextDMS.bindGold.Count - 1];
                    if (mNextDMS.bindGold.Count > qmsr.times)
                    {
                        i = mNextDMS.bindGold[qmsr.times];
                    }
                    nItemSpr.spriteName = "GG_BT_04";
                    nItemNumLab.text = "[ff0000]" + i;

                    if (PlayerManager.me.coin >= i)
                    {
                        curType = 2;
                        nItemSpr.spriteName = "GG_BT_04";
                        nItemNumLab.text = "[44fd6c]" + i;
                        lack = false;
                    }
                }
            }
            // Same daily cap as in ClickUp. The button stays enabled while any upgrades remain,
            // and the remaining count is printed.
            int n = mNextDMS.timesLimit[0].times;
            int vipLv = (int)PlayerManager.me.vip;
            if (vipLv > 20)
                vipLv = 0;
            if (vipLv > 0)
                n += mNextDMS.timesLimit[vipLv].times;
            nClickUp.isEnabled =( n - ManagerTemplate<MountManager>.instance.nQMSR.times) > 0;
            nLifeLab.text = "[ffdf9c]今日剩余升级次数：[-]" +"[1fff00]"+ (n - ManagerTemplate<MountManager>.instance.nQMSR.times);
        }
        else
        {
            // At the top level the cost block is hidden and nDec is shown instead.
            nFullObject.gameObject.SetActive(false);
            nDec.SetActive(true);
        }
    }

    /// <summary>
    /// Seeds a zero-minimum entry only when typeCareer is the player's career or CAREER_UNLIMITED.
    /// num becomes typeMax, so -1 makes the attribute print as a single value and 0 as a range.
    /// </summary>
    void _addPro(string key, int typeCareer, int num)
    {
        if (typeCareer == PlayerManager.me.career || typeCareer == ConfigGroup.CAREER_UNLIMITED)
        {
            MountSkillShowData xx = new MountSkillShowData();
            xx.dec = key;
            xx.typeCareer = typeCareer;
            xx.typeMin = 0;
		    xx.typeMax = num;
		    mDecPro[key] = xx;
        }
        
    }

    /// <summary>
    /// Reseeds mDecPro with the base attributes, so they are listed even when no row adds to them.
    /// The three attack entries are kept only when their career code matches.
    /// </summary>
    void ClearDecPro()
    {
        mDecPro.Clear();
        _addPro("物攻", 100, 0);
        _addPro("道攻", 300, 0);
        _addPro("魔攻", 200, 0);
        _addPro("物防", 0, 0);
		_addPro("魔防", 0, 0);
		_addPro("生命", 0, -1);
		_addPro("魔法", 0, -1);
        _addPro("暴击", 0, -1);
        _addPro("闪避", 0, -1);
        _addPro("命中", 0, -1);
    }

   


}
