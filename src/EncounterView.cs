/*
 * Paged encounter list with currency totals. Enabling the view registers the listeners, asks for
 * page 1 and shows coin, bound gold and gold. Each ADVENTURE_QUERY_ALL_RESP is stored and passed
 * to CreatView. CreatView drops entries with repeated ids and shows one pooled EncounterItem per
 * remaining entry, cloning the hidden template as needed. It then updates the purchase count, the
 * page buttons and the join-reward counter.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using NetProtocol;
using PrireLin.Managers;
public class EncounterView : MonoBehaviour {

    public GameObject nItemz;
    public UILabel nCurrNum;
    public UILabel nMaxNum;
    public UIButton nNextBT;
    public UIButton nLastBT;
    public UILabel nVipChanceLabel;
    int sunny = 0;
    public UILabel textMoney;
    public UILabel textBlind;
    public UILabel textGold;
    public GameObject nNumControlObj;
    public UIButton nDesBt;
    public GameObject nTips;

    AdventureQueryAllResp nEncounterResp;

    public UILabel joinRewardLable;


    private int mCurnum = 1;
    private int mMaxnum = 1;
    /// <summary>
    /// Item pool kept across pages; items are reused by index and hidden before each rebuild.
    /// </summary>
    private List<EncounterItem> EncouList = new List<EncounterItem>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nNextBT).onClick = OnClickbtnNextPage;
        Pool.GetComponent<UIEventListener>(nLastBT).onClick = OnClickbtnLastPage;
        Pool.GetComponent<UIEventListener>(nDesBt).onClick = OnClickHelpBt;
        // The template stays hidden; clones are activated one by one in CreatView.
        nItemz.SetActive(false);
    }

    void OnClickHelpBt(GameObject go)
    {
        TextTip.show(2);
    }

    void OnClickbtnNextPage(GameObject go)
    {
        // The page number stays within 1 to mMaxnum; each change sends a new page request, cast to
        // byte.
        if (mCurnum < mMaxnum)
        {
            mCurnum++;
            ManagerTemplate<DungeonsManager>.instance.EncouterPageInfoReq((byte)(mCurnum));
        }
    }
    void OnClickbtnLastPage(GameObject go)
    {
        if (mCurnum > 1)
        {
            mCurnum--;
            ManagerTemplate<DungeonsManager>.instance.EncouterPageInfoReq((byte)(mCurnum));
        }
    }


    void OnEnable()
    {
        // Money labels refresh on any 64-bit attribute change; listeners are removed in OnDisable,
        // so each enable registers them once.
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, UpdateMoney);
        ProtocolManager.instance.AddProtocolListent(CommandCode.ADVENTURE_QUERY_ALL_RESP, EncounterPageInfoResp);

        ManagerTemplate<DungeonsManager>.instance.EncouterPageInfoReq(1);
        UpdateMoney();
    }
    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, UpdateMoney);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ADVENTURE_QUERY_ALL_RESP, EncounterPageInfoResp);
    }
    public void UpdateMoney(params object[] args)
    {
        textMoney.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.coin,"f2");
        textBlind.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.bind_gold, "f2");
        textGold.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.gold, "f2");
    }


    public void EncounterPageInfoResp(params object[] args)
    {
        // The response object comes in at args[1].
        nEncounterResp = args[1] as AdventureQueryAllResp;

        CreatView();
    }
    public void CreatView(){

        if (nEncounterResp == null)
        {
            return;
        }
        if (nEncounterResp.adventure_list != null)
        {
            for (int i = 0; i < EncouList.Count; i++)
            {
                EncouList[i].gameObject.SetActive(false);
            }

            // Paging controls show only when the page has at least one entry.
            nNumControlObj.SetActive(nEncounterResp.adventure_list.Length > 0);
                
            List<AdventureInfo> Listdata = new List<AdventureInfo>();

            // Keeps the first entry for each id, e.g. ids 7, 7, 9 become 7, 9, and writes the
            // filtered array back into the stored response.
            for (int i = 0; i < nEncounterResp.adventure_list.Length; i++)// 排除相同id的数据。 start
            {
                AdventureInfo adval = nEncounterResp.adventure_list[i];
                bool isContains = true;
                for (int j = 0; j < Listdata.Count; j++)
                {
                    AdventureInfo adtemp = Listdata[j];
                    if (adtemp.id == adval.id)
                    {
                        isContains = false;
                        break;
                    }
                }
                if (isContains)
                {
                    Listdata.Add(adval);
                }
            }

            nEncounterResp.adventure_list = Listdata.ToArray();// 排除相同id的数据。 end

            for (int i = 0, imax = nEncounterResp.adventure_list.Length; i < imax; i++)
            {
                GameObject ngo = null;
                EncounterItem nEI = null;
                if (i >= EncouList.Count)
                {
                    Vector3 pos = nItemz.transform.localPosition;
                    // New clones sit 275 units apart on x from the template, so index 2 is placed
                    // 550 to its right; reused items keep the position they were first given.
                    pos.x += 275 * i;
                    ngo = Instantiate(nItemz);
                    nEI = ngo.GetComponent<EncounterItem>();

                    ngo.transform.parent = nItemz.transform.parent;
                    ngo.transform.localScale = nItemz.transform.localScale;
                    ngo.transform.localPosition = pos;

                    EncouList.Add(nEI);
                }
                else
                {
                    ngo = EncouList[i].gameObject;
                    nEI = EncouList[i];
                }
                ngo.SetActive(true);
                nEI.ShowInfo(nEncounterResp.adventure_list[i]);
            }
        }
        // The purchase count shows red at zero and green when positive.
        string nColor = "[ff0000]";
        if (sunny > 0)
        {
            nColor = "[44fd6c]";
        }

        nVipChanceLabel.text = "(可购买：" + nColor + sunny.ToString() + "[-]次)";
        nLastBT.gameObject.SetActive(mCurnum > 1);
        nNextBT.gameObject.SetActive(mCurnum < mMaxnum);

        // Shows remaining join rewards out of the maximum, e.g. max 10 with 3 used gives "7/10".
        // This runs even when adventure_list is null.
        joinRewardLable.text = (nEncounterResp.max_join_reward_times - nEncounterResp.join_reward_times).ToString() + "/" + nEncounterResp.max_join_reward_times;

    }
}
