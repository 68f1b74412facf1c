/*
 * Drives the death and revive popup. setKillName fills it in when the player dies, picks which
 * revive cost to show (item 340101, bind_gold or gold) and starts a countdown coroutine. The
 * countdown closes the panel as soon as PlayerManager.me.hp is nonzero. When it runs out, it
 * either requests a safe-area revive or, in team scenes, waits for the player to press the
 * safe-area button. The two revive handlers send PlayerReliveReq with relive_type 2 or 1, and the
 * three side buttons open another panel and close this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

public class ReviveView : Panel
{
    /// <summary>
    /// Walked by changeCamera in step with nTips and mUIId, so both need at least as many entries
    /// as this list.
    /// </summary>
    public List<UIButton> nButton = new List<UIButton>();
    public List<GameObject> nTips = new List<GameObject>();

    public GameObject nMainPlane;
    public GameObject nTiShiPlane;
    public GameObject nNormalPlane;

    public UIButton btnSafeArea;
    public UIButton btnCurPosition;

    /// <summary>
    /// UI ids checked for each entry of nButton, in the same order; entry k is enabled only when id
    /// k is open.
    /// </summary>
    private int[] mUIId = new int[] { 13, 3, 17, 12 };

    public UILabel itemNum;
    public UILabel content;
    public UILabel timeTxt;
    public UILabel nMeiGuiLab;
    public UILabel txtReviveCost;
    public UILabel nNromalTxt;
    Vector3 mNromalTxtCachePosition = new Vector3(-26, -87, 0);

    public UISprite spReviveCost;
    public UISprite ReviveCostGoods;
    public UISprite btnCurPositionBak;
    private bool isTeamScene = false;
    /// <summary>
    /// Count of item 340101, read in setKillName; it is shown as the owned roses and compared with
    /// the rose cost.
    /// </summary>
    private int mCurMeiGui = 0;

    /// <summary>
    /// Base positions for the revive buttons. In non-team scenes setKillName places btnSafeArea 14
    /// units left of its base and btnCurPosition 14 units right of its base.
    /// </summary>
    public Vector3 initPosBtnCurPosition;
    public Vector3 initPosNNormalPlane;
    public Vector3 initPosBtnSafeArea;

    protected override void _Start()
    {
        // Replaces the field default with the label's position in the scene; setKillName resets
        // the label to this value and ShowTxtTime shifts it from there.
        mNromalTxtCachePosition = nNromalTxt.transform.localPosition;
    }

    /// <summary>
    /// Each button is enabled when its UI id is open, and its tip object is shown only while that
    /// id is closed.
    /// </summary>
    void changeCamera(float fp)
    {
        for (int k = 0; k < nButton.Count; ++k)
        {
            bool isOpen = ManagerTemplate<PlayerManager>.instance.isOpenUI(mUIId[k]);
            nButton[k].isEnabled = isOpen;
            nTips[k].SetActive(!isOpen);
        }
    }

    public void clickSkill()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/SkillNew/SkillPanel_new");
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Revive/ReviveAlert");
    }

    public void clickMa()
    {
        // The mount panel is requested only when function 17 is owned, but this alert closes
        // either way.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(17))
        {
            ApplicationFacade.Instance.SendNotification("NEW_MOUNT_SHOW_PANEL");
        }
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Revive/ReviveAlert");
    }

    public void clickQiangHua()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "2");
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Revive/ReviveAlert");
    }

    public void setKillName(string name)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel");
        // The killer's name is wrapped in colour and underline markup tags inside the message
        // text.
        content.text = "[a3bed1]你已经被 [u][E74242]" + name.ToString() + "[/u] [a3bed1]杀害了";
        nMainPlane.SetActive(true);
        nTiShiPlane.SetActive(false);

        changeCamera(0);
      
        mCurMeiGui = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(340101);
        ReliveCostResp reliveCast = ManagerTemplate<PlayerManager>.instance.nowReliveCast;
        // && binds tighter than ||. The current-position button is greyed out when a cost is known
        // and the player is short on roses, gold and bind_gold all at once, or when the map's
        // relive flag is 0 whatever the cost.
        if (reliveCast != null && mCurMeiGui < reliveCast.goods && PlayerManager.me.gold < reliveCast.gold && PlayerManager.me.bind_gold < reliveCast.bind_gold || ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().relive == 0)
        {
            btnCurPositionBak.color = Color.gray;
            btnCurPosition.isEnabled = false;
            nMeiGuiLab.color = new Color32(128, 128, 128, 255);
        }
        else
        {
            btnCurPositionBak.color = Color.white;
            btnCurPosition.isEnabled = true;
            nMeiGuiLab.color = Color.white;
        }

        // canRelive becomes true only when map info exists and its relive flag is nonzero; it
        // decides whether the cost text is grey.
        Config.SceneTemplate curMapTpl = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
        bool canRelive = false;
        if (curMapTpl != null)
        {
            if (curMapTpl.relive == 0)
            {
                nMeiGuiLab.text = "当前场景不可原地复活";
            }
            else
            {
                nMeiGuiLab.text = "原地复活 ";
               
                canRelive = true;
            }
        }

        itemNum.text = "拥有玫瑰: " + mCurMeiGui.ToString();

        // Any result other than the rose item id is a diamond sprite name; that branch shows the
        // gold or bind_gold amount matching the sprite.
        string resID = GetReviveCostSp();
        switch (resID)
        {
            default:
                if (canRelive)
                {
                    txtReviveCost.text = (resID == "RN_diamond01" ? ManagerTemplate<PlayerManager>.instance.nowReliveCast.gold : ManagerTemplate<PlayerManager>.instance.nowReliveCast.bind_gold).ToString();
                }
                else
                {
                    txtReviveCost.text = "[7d7d7d]" + (resID == "RN_diamond01" ? ManagerTemplate<PlayerManager>.instance.nowReliveCast.gold : ManagerTemplate<PlayerManager>.instance.nowReliveCast.bind_gold) + "[-]";
                }
              
                spReviveCost.spriteName = resID;
                spReviveCost.gameObject.SetActive(true);
                // Only one of the two cost icons stays active, so the icon matches the branch
                // taken.
                ReviveCostGoods.gameObject.SetActive(false);
                break;
            // Rose cost: green when enough roses are held, red when short, grey when the map
            // forbids reviving in place.
            case "340101":
                if (canRelive)
                {
                    if (mCurMeiGui >= ManagerTemplate<PlayerManager>.instance.nowReliveCast.goods)
                    {
                        txtReviveCost.text = "[00FF00]" + ManagerTemplate<PlayerManager>.instance.nowReliveCast.goods + "[-]";
                    }
                    else
                        txtReviveCost.text = "[ff4848]" + ManagerTemplate<PlayerManager>.instance.nowReliveCast.goods + "[-]";
                }
                else
                {
                    txtReviveCost.text = "[7d7d7d]" + ManagerTemplate<PlayerManager>.instance.nowReliveCast.goods + "[-]";
                }
               
                ReviveCostGoods.spriteName = resID;
                ReviveCostGoods.gameObject.SetActive(true);
                spReviveCost.gameObject.SetActive(false);
                break;
        }
        // Team scenes show nNormalPlane, keep the safe-area button disabled and count down 10
        // seconds with no auto-revive. Other scenes spread the two buttons apart and count down 30
        // seconds, then revive at the safe area automatically.
        bool isS = IsTeamScene();
        nNormalPlane.SetActive(isS);
        // Undoes any shift ShowTxtTime applied on an earlier death.
        nNromalTxt.transform.localPosition = mNromalTxtCachePosition;
        if (isS)
        {
            nNromalTxt.text = "后出生点复活";
            btnSafeArea.isEnabled = false;
            StartCoroutine(ShowTxtTime(10, false));
        }
        else
        {
            nNromalTxt.text = "后自动复活";
            btnSafeArea.isEnabled = true;
            Transform reliveT = btnSafeArea.gameObject.transform;
            reliveT.localPosition = new Vector3(initPosBtnSafeArea.x - 14, initPosBtnSafeArea.y, initPosBtnSafeArea.z);

            Transform reliveT2 = btnCurPosition.gameObject.transform;
            reliveT2.localPosition = new Vector3(initPosBtnCurPosition.x + 14, initPosBtnCurPosition.y, initPosBtnCurPosition.z);

            StartCoroutine(ShowTxtTime(30, true));
        }
    }

    /// <summary>
    /// Only a reliveTeam value of exactly 1 counts as a team scene.
    /// </summary>
    private bool IsTeamScene()
    {
        return ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().reliveTeam == 1;
    }

    /// <summary>
    /// Fixed priority: item 340101 if enough are held, then bind_gold, then gold. When none can be
    /// paid, it falls back to the item id, so the rose cost is shown (red when reviving in place is
    /// allowed).
    /// </summary>
    string GetReviveCostSp()
    {
        int num = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(340101);
        if (num >= ManagerTemplate<PlayerManager>.instance.nowReliveCast.goods)
        {
            return "340101";
        }
            
        if (PlayerManager.me.bind_gold >= ManagerTemplate<PlayerManager>.instance.nowReliveCast.bind_gold)
        {
            return "RN_diamond02";
        }
           
        if (PlayerManager.me.gold >= ManagerTemplate<PlayerManager>.instance.nowReliveCast.gold)
        {
            return "RN_diamond01";
        }

        return "340101";
    }

    /// <summary>
    /// Ticks once a second. With timeDp 10 the label shows 9秒 down to 0秒 over about ten seconds.
    /// Each tick checks hp first, and any nonzero hp closes the panel and ends the coroutine.
    /// </summary>
    private IEnumerator ShowTxtTime(int timeDp, bool canAuto = true)
    {

        while(timeDp-- > 0)
        {
            if (PlayerManager.me.hp != 0)
            {
                closePlane();
                yield break;
            }

            timeTxt.text = timeDp.ToString() + "秒";
            yield return new WaitForSeconds(1);
        }
        // When canAuto is false, the safe-area button is enabled and the hint text changes and
        // moves left (34 units in team scenes, 10 otherwise). The loop then keeps polling hp.
        if (canAuto)
        {
            OnClickSafeArea();
        }
        else
        {
            timeTxt.text = string.Empty;
            if (this.IsTeamScene())
            {
                nNromalTxt.text = "点击回到出生点";
                nNromalTxt.transform.localPosition = mNromalTxtCachePosition - new Vector3(34, 0, 0);
            }
            else
            {
                nNromalTxt.text = "点击回城";
                nNromalTxt.transform.localPosition = mNromalTxtCachePosition - new Vector3(10, 0, 0);
            }
           

            btnSafeArea.isEnabled = true;

            // Ends only when hp becomes nonzero or when the view's coroutines are stopped, as
            // ShowPlaneDelay does after OnClickSafeArea.
            while (true)
            {
                if (PlayerManager.me.hp != 0)
                {
                    closePlane();
                    yield break;
                }
                yield return new WaitForSeconds(1);
            }
            
        }
        yield return null;
    }

    /// <summary>
    /// Every close path uses this alert prefab path, so UIManager closes this same view.
    /// </summary>
    public void closePlane()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Revive/ReviveAlert");
    }

    //复活到安全区
    public void OnClickSafeArea()
    {
        // Any countdown still running keeps ticking until ShowPlaneDelay stops all coroutines.
        PlayerReliveReq proto = new PlayerReliveReq();
        proto.relive_type = 2;
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_RELIVE_REQ, proto);

        nMainPlane.SetActive(false);
        StartCoroutine(ShowPlaneDelay());
    }

    private IEnumerator ShowPlaneDelay()
    {
        yield return new WaitForSeconds(1.5f);
        // Stops the countdown first, so it cannot send another relive request or close the panel a
        // second time.
        StopAllCoroutines();
        closePlane();
    }

    //原地复活
    public void OnClickCurPosition()
    {
        // Closes at once, without the 1.5-second delay that OnClickSafeArea uses.
        PlayerReliveReq proto = new PlayerReliveReq();
        proto.relive_type = 1;
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_RELIVE_REQ, proto);

        closePlane();
    }
}
