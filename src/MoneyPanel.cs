/*
 * Shows red envelopes that other players have handed out and lets the player claim them one at a
 * time. While enabled, the panel listens for new-envelope and claim-result protocols. SetInfo
 * merges the latest envelope list into nRespItemList, keeps at most maxCount entries and labels
 * the front entry. OnGetMoney claims that front entry, and GetMoneyCom removes the claimed id from
 * both lists before redrawing. The panel closes itself whenever no envelope is left to show.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;
using NetProtocol;
using Config;

public class MoneyPanel : Panel
{
    /// <summary>
    /// Cap on queued envelopes; SetInfo drops front entries beyond it.
    /// </summary>
    public const int maxCount = 10;

    public UILabel nHintLabel;
    public UILabel nDesLabel;
    public UIButton nGetMoneyBt;
    public GameObject nTweenPos;
    public GameObject nPlane;
    public GameObject nStart;
    public GameObject nEnd;

    /// <summary>
    /// Latest envelope list; SetInfo merges it into nRespItemList, the claimable queue whose first
    /// entry is the one shown and claimed.
    /// </summary>
    NetProtocol.RedEnvelopeInfoResp nRespList;
    System.Collections.Generic.List<NetProtocol.RedEnvelopeInfo> nRespItemList = new System.Collections.Generic.List<NetProtocol.RedEnvelopeInfo>();

    private NetProtocol.RedEnvelopeResultResp nMoneyComp;

    public TweenScale scaler;

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(nGetMoneyBt).onClick = OnGetMoney;
    }

    protected override void _OnEnable()
    {
        // Clearing nRespList makes SetInfo start from CrossServiceBattleManager's stored list each
        // time the panel is shown.
        nRespList = null;
        nRespItemList.Clear();

        ProtocolManager.instance.AddProtocolListent(CommandCode.RED_ENVELOPE_INFO_RESP, NewMoneyCom);//提醒有新红包
        ProtocolManager.instance.AddProtocolListent(CommandCode.RED_ENVELOPE_RESULT_RESP, GetMoneyCom);//领取红包成功
        SetInfo();

		// Replays the scale tween on opening; SetInfo may start it again when it finds envelopes.
		StartCoroutine(test());

    }

    protected override void _OnDisable()
    {
        // Removes the same two handlers added on enable, so a hidden panel ignores these
        // protocols.
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.RED_ENVELOPE_INFO_RESP,NewMoneyCom);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.RED_ENVELOPE_RESULT_RESP,GetMoneyCom);
    }


    void OnGetMoney(GameObject go)
    {
        if (nRespItemList.Count > 0 && nRespItemList[0].player_id != PlayerManager.me.id)
        {

            NetProtocol.RedEnvelopeReq nReq = new NetProtocol.RedEnvelopeReq();
            nReq.id = nRespItemList[0].id;
            ProtocolManager.instance.SendMessage(CommandCode.RED_ENVELOPE_REQ, nReq);

            // Claiming the last queued envelope schedules the close here, because GetMoneyCom only
            // redraws while entries remain and would otherwise leave the panel open and empty.
            isLastOne = nRespItemList.Count == 1;
            if (isLastOne)
            {
                ClosePanel();
            }
        }
    }

    bool isLastOne;
    public void JumpAndFlyGold()
    {
        nTweenPos.GetComponent<TweenScale>().ResetToBeginning();
        nTweenPos.GetComponent<TweenScale>().PlayForward();
    }

    void ClosePanel()
    {
        DelayCallManager.Instance().AddDelay(msgArg =>
                                             {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
        }, null, 20, true, false, true);
    }

    IEnumerator test()
    {
		// Disabling the tween for one frame and then re-enabling it lets the reset below restart
		// it from its first frame.
		scaler.enabled = false;
		yield return null;
		scaler.enabled = true;
        if(scaler) {
			scaler.ResetToBeginning();
			scaler.PlayForward();
		}
    }
    void NewMoneyCom(params object[] args)
    {
        // args[0] is the status; only 0 changes anything.
        if ((int)args[0] == 0)
        {
            nRespList = args[1] as NetProtocol.RedEnvelopeInfoResp;
            SetInfo();
        }
    }

    void GetMoneyCom(params object[] args)
    {
        if ((int)args[0] == 0)
        { 
            nMoneyComp = args[1] as NetProtocol.RedEnvelopeResultResp;
            if (nMoneyComp != null)
            {  
                    
                // A nonzero type sends a gold icon flying from nStart to nEnd; the flying item is
                // then detached from its parent.
                if (nMoneyComp.type != 0)
                {
                    FlyItem item = ManagerTemplate<UIManager>.instance.createFlyItemScale();
                    string icon = ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(ConfigGroup.CURRENCY_GOODS_ID_GOLD);
                    UIAtlas atlas = Resources.Load(ResConfig.ITEM_ATLAS_NOBG, typeof(UIAtlas)) as UIAtlas;
                    item.SetInfo(nStart, nEnd, icon, "", nPlane, true, atlas);
                    item.transform.parent = null;
                }
                
  
                int index = nRespItemList.FindIndex(e => e.id == nMoneyComp.id);
                if (index != -1)
                {
                    nRespItemList.RemoveAt(index);
                    if (nRespList != null)
                    {
                        // The claimed envelope is also filtered from nRespList; otherwise the next
                        // SetInfo merge would add it back.
                        nRespList.info = System.Array.FindAll(nRespList.info, e => e.id != nMoneyComp.id);
                    }

                    // With nothing left no redraw happens; OnGetMoney has already scheduled the
                    // close in that case.
                    if (nRespItemList.Count > 0)
                    {
                        SetInfo();
                    }
                }
            }

        }
    }

    void SetInfo()
    {
        if (nRespList == null)
        {
            // Falls back to the manager's copy when no protocol update has arrived since the panel
            // was enabled.
            nRespList = ManagerTemplate<CrossServiceBattleManager>.instance.nMoneyRespList;
        }

        if (nRespList != null)
        {
            if (nRespList.info.Length > 0)
            {
                StartCoroutine(test());
                for (int i = 0; i < nRespList.info.Length; i++)
                {
                    // The player's own envelopes are skipped; an envelope already queued with the
                    // same id is replaced in place and keeps its position.
                    if (nRespList.info[i].player_id != PlayerManager.me.id)
                    {
                        int index = nRespItemList.FindIndex(e => e.id == nRespList.info[i].id);
                        if (index != -1)
                        {
                            nRespItemList[index] = nRespList.info[i];
                        }
                        else
                        {
                            nRespItemList.Add(nRespList.info[i]);
                        } 
                    } 

                   
                }

                if (nRespItemList.Count > maxCount)
                { 
                    // Trims from the front; for example 13 queued entries lose 3, keeping the last
                    // 10 added.
                    int removeCount = nRespItemList.Count - maxCount;
                    for (int i = 0; i < removeCount; i++)
                    {
                        nRespItemList.RemoveAt(0);
                    } 
                }

                 
                if (nRespItemList.Count > 0)
                {
                    //小红标
                    nHintLabel.text = nRespItemList.Count.ToString();
                    //描述
                    string desStr = string.Empty;
                    // The amount picks the description: 100 or less, up to 1000, or above; for
                    // example 500 takes the middle wording.
                    if (nRespItemList[0].amount <= 100)
                    {
                        desStr = "充值红包";
                    }
                    else if (nRespItemList[0].amount <= 1000)
                    {
                        desStr = "大充值红包";
                    }
                    else
                    {
                        desStr = "超级超值红包";
                    }
                    nDesLabel.text = "土豪[f9ff61]【" + nRespItemList[0].player_name + "】[-]发放了[f9ff61]" + desStr + "[-]";
                      
                }
                else
                {
                    // This close and the two below cover every case where nothing is left to show.
                    ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
                }
            }
            else
            {
                ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
            }

        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
        }



    }


}
