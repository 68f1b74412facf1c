/*
 * Drives one title entry in a title list panel. setInfo fills the name, icon and description from
 * a Titlecfg and asks DesignManager for the title's state and progress. setState then shows the
 * matching widget and assigns a sort weight, mRange. When setInfo is called with isUpdate, the
 * button joins a static list kept in descending mRange order; SetPosDesign then stacks that list
 * vertically and empties it, so every button must be filled before layout. Claiming and equipping
 * send requests to the server and mark the button as selected in its parent panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using NetProtocol;
using PrireLin.Managers;

public class DesignBt : MonoBehaviour
{
    public UISprite nDesignSpr;
    public UILabel nDesignName;
    public UILabel nDec;
    public UISprite nStateSpr;
    public UIButton nStateShowBt;
    public UIButton nStateGetBt;
    public UISlider nStateSlider;
    public DesignNamePanel nParentPanel;
    public Titlecfg nTitlecfg;
    public UILabel nProcess;
    public int mRange;
    public UISprite nShine;

    /// <summary>
    /// Shared by every instance; holds the buttons waiting for layout, ordered from highest to
    /// lowest mRange.
    /// </summary>
    static List<DesignBt> mListDesign = new List<DesignBt>();

    /// <summary>
    /// Places entry i at pos lowered by i*y, so pos.y 0 with y 60 gives 0, -60 and -120. Clearing
    /// the list afterwards lets the next refresh rebuild the order from scratch.
    /// </summary>
    public static void SetPosDesign(Vector3 pos, float y)
    {
        Vector3 v3 = Vector3.zero;
        for (int i = 0; i < mListDesign.Count; i++)
        {
            v3 = pos;
            v3.y -= i * y;
            mListDesign[i].transform.localPosition = v3;
        }
        mListDesign.Clear();
    }

    /// <summary>
    /// Inserts before the first entry with a smaller weight, so equal weights keep their arrival
    /// order. For example, weights arriving as 100, 50, 80 end up as 100, 80, 50.
    /// </summary>
    public void RangeDesign()
    {
        bool hasRange = false;
        for (int i = 0; i < mListDesign.Count; i++)
        {
            if (mRange > mListDesign[i].mRange)
            {
                hasRange = true;
                mListDesign.Insert(i, this);
                break;
            }
        }
        if (!hasRange)
        {
            mListDesign.Add(this);
        }
    }

    public void GetTitle()
    {
        AcquireTitleReq req = new AcquireTitleReq();
        req.title_id = nTitlecfg.id;
        ProtocolManager.instance.SendMessage<AcquireTitleReq>((short)PROTOCOL.CS_ACQUIRE_TITLE_REQ, req);
        ManagerTemplate<DesignManager>.instance.Refresh();
        nParentPanel.Select(this);
        // Hides the highlight because the title has just been claimed.
        nShine.gameObject.SetActive(false);
    }

    public void ShowTitle()
    {
        nParentPanel.Select(this);
        EquipTitleReq req = new EquipTitleReq();
        req.title_id = nTitlecfg.id;
        ProtocolManager.instance.SendMessage<EquipTitleReq>((short)PROTOCOL.CS_EQUIP_TITLE_REQ, req);

    }

    /// <summary>
    /// Each call first hides all four state widgets and zeroes mRange, so only the branch taken
    /// below shows. Weights are 100 for worn, 80 for claimable or ready to equip, 50 for obtained,
    /// -1 for bought, and the raw progress count otherwise.
    /// </summary>
    private void setState(int sta, int num = -1)
    {
        nStateGetBt.gameObject.SetActive(false);
        nStateShowBt.gameObject.SetActive(false);
        nStateSpr.gameObject.SetActive(false);
        nStateSlider.gameObject.SetActive(false);

        mRange = 0;

        if (num == -1)//已获得/待获得
        {
            if (sta == 0)//待获得
            {
                nStateSlider.gameObject.SetActive(true);
                nStateSlider.value = 0f;
                nProcess.text = "0/1";
            }
            else if (sta == 1)//已佩戴
            {
                nStateSpr.gameObject.SetActive(true);
                nStateSpr.spriteName = "CH_BJ_04";
                mRange = 100;
            }
            else if (sta == 2)//已获得
            {
                nStateSpr.gameObject.SetActive(true);
                nStateSpr.spriteName = "CH_BK_04";
                mRange = 50;
            }
            else if (sta == 3)//已购买
            {
                nStateSpr.gameObject.SetActive(true);
                nStateSpr.spriteName = "CH_BJ_06";
                mRange = -1;
            }
        }
        else //已获得/待获得/条件达成
        {
            if (sta == 0)
            {
                // Condition met: with condition.num 5, a num of 5 shows the claim button. A num of
                // 3 instead shows a slider at 0.6 labelled 3/5, with weight 3.
                if (num >= nTitlecfg.condition.num)
                {
                    nStateGetBt.gameObject.SetActive(true);
                    nShine.gameObject.SetActive(true);
                    mRange = 80;
                }
                else
                {
                    nStateSlider.gameObject.SetActive(true);
                    nStateSlider.value = (float)num / (float)nTitlecfg.condition.num;
                    nProcess.text = num.ToString() + "/" + nTitlecfg.condition.num.ToString();

                    mRange = num;
                }
            }
            else if (sta == 1)
            {
                nStateSpr.gameObject.SetActive(true);
                nStateSpr.spriteName = "CH_BJ_04";
                mRange = 100;
            }
            else if (sta == 2)
            {
                nStateShowBt.gameObject.SetActive(true);
                mRange = 80;
            }
        }
    }

    public void setInfo(Titlecfg tc, bool isUpdate)
    {
        nDesignSpr.spriteName = tc.titleSceneId;
        nDesignSpr.MakePixelPerfect();
        nDesignName.text = tc.name;
        // A '#' in the configured description marks a line break.
        nDec.text = tc.desc.Replace("#", "\n");
        // Must be stored before setState runs, because setState reads condition.num from it.
        nTitlecfg = tc;
        int sta = ManagerTemplate<DesignManager>.instance.getTitleState(tc.id);


        int num = ManagerTemplate<DesignManager>.instance.getCurTitle(tc.condition.cond);

        setState(sta, num);
        if (isUpdate)
        {
            RangeDesign();
        }
    }

    void OnClick()
    {
        nParentPanel.Select(this);
    }
}
