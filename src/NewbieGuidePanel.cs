/*
 * Runs the newbie guide overlay. Each step is a NewbieGuide record fetched by name from
 * NewbieGuideManager. The panel places a highlight mask, a frame sprite and a pointer sprite over
 * the step's target, with optional description text. gotoNextGuid follows the chain of
 * nextGuideName links or jumps to a named step, and closes the panel when no record is found; the
 * name "HelloWorld" shows a separate first page instead. While open, the panel turns the joystick
 * off and flags the manager as showing, and _OnDisable undoes both. setPlane ties the guide to a
 * panel object and closes the guide when that panel hides or, if it was not showing, when the map
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using Config;
using NetProtocol;

public class NewbieGuidePanel : Panel
{
    public GameObject Maskone;
    public GameObject[] ObjMask = new GameObject[4];

    public UILabel DecText;

    NewbieGuide mCurNewGuideData;
    public GameObject TouXiang;
    GameObject mObje;
    /// <summary>
    /// Divisor for the step size when scaling the mask; nothing here changes it from 1.
    /// </summary>
    private float BeiShu = 1.0f;

    private GameObject mTouPos;

    public GameObject firstPlane;

    public GameObject mianPlane;

    public GameObject nMask;

    /// <summary>
    /// Name of the current step. A call to gotoNextGuid with no argument replaces it with the
    /// current record's nextGuideName.
    /// </summary>
    private string starNewGuide = "StarNewGuide";
    public UISprite nKuangObject;

    /// <summary>
    /// nMask always takes the opposite state of the guide visuals set here.
    /// </summary>
    public void setEx(bool isShow)
    {
        mianPlane.SetActive(isShow);
        TouXiang.SetActive(isShow);
        nKuangObject.gameObject.SetActive(isShow);
        Maskone.SetActive(isShow);
        nMask.SetActive(!isShow);
        
    }

    public void ClickFirst()
    {
        firstPlane.SetActive(false);
        this.setEx(false);

        // Hands the player to task guidance before closing.
        ManagerTemplate<TaskManager>.instance.GuideToCurrentTaskTarget();

        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel", true);
    }

    string mCurName;
    public void gotoNextGuid(string name = "")
    {
        mCurName = name;

        if (name == "HelloWorld")
        {
            firstPlane.SetActive(true);
            this.setEx(false);
            return;
        }
        else
        {
            firstPlane.SetActive(false);
            this.setEx(false);
        }

        // With no name, advances along the chain from the current step; if the current record is
        // missing, starNewGuide is kept and looked up again.
        if (name == string.Empty)
        {
            NewbieGuide current = ManagerTemplate<NewbieGuideManager>.instance.getNewGuideData(starNewGuide);
            if (current != null)
                starNewGuide = current.nextGuideName;
        }
        else
        {
            starNewGuide = name;
        }

        NewbieGuide b = ManagerTemplate<NewbieGuideManager>.instance.getNewGuideData(starNewGuide);
        mCurNewGuideData = b;
        if (b != null)
        {
            ShowMask(b);
        }
        else
        {
            // Moves the pieces back under this panel before closing, so they are not left under
            // another object.
            Maskone.transform.parent = gameObject.transform;
            TouXiang.transform.parent = gameObject.transform;
            nKuangObject.gameObject.transform.parent = gameObject.transform;
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel", true);

        }
    }

    protected override void _Init()
    {
        ManagerTemplate<UIManager>.instance.JoyStick.enable = false;
        ManagerTemplate<NewbieGuideManager>.instance.nIsShow = true;
    }

    /// <summary>
    /// Advances only for steps of guideType 0, and only when the touched object is not the mask;
    /// touches are ignored on the HelloWorld page.
    /// </summary>
    public void TouchButton(GameObject te)
    {
        if (mCurName == "HelloWorld")
            return;

        if (mCurNewGuideData != null && mCurNewGuideData.guideType == 0 && te.name != Maskone.name)
        {
            this.gotoNextGuid();
        }
    }

    protected override void _OnDisable()
    {
        if (ManagerTemplate<UIManager>.instance.JoyStick != null)
        {
            ManagerTemplate<UIManager>.instance.JoyStick.enable = true;
        }
        ManagerTemplate<NewbieGuideManager>.instance.nIsShow = false;

        ManagerTemplate<UIManager>.instance.IsHasLevelPanelToShow();
    }

    /// <summary>
    /// Returns the first extra entry whose keyName matches, or null for a null guide or no match.
    /// </summary>
    private ExtraType getExtraType(NewbieGuide guid, string keyName)
    {
        if (guid != null)
        {
            for (int i = 0; i < guid.extra.Count; i++)
            {
                if (guid.extra[i].keyName == keyName)
                    return guid.extra[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sends a new-record request with flag 1 and this object's name as indexString.
    /// </summary>
    public void isHave()
    {
        NetProtocol.PlayerNewRecordReq serverAction = new NetProtocol.PlayerNewRecordReq();
        serverAction.flag = 1;
        serverAction.indexString = name;

        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_NEW_RECORD_REQ, serverAction);
    }

    /// <summary>
    /// Lays out one step while the visuals are hidden, waits a frame, then turns the pieces on. If
    /// the step has a "mask" extra, it waits that many milliseconds before the final setEx(true).
    /// </summary>
    IEnumerator PlayMask(NewbieGuide guideData)
    {
        setEx(false);
        if (guideData != null)
        {
            ExtraType ets = getExtraType(guideData, "abs");

            // With no "abs" extra and a panel set through setPlane, the pieces are first parented
            // to that panel, so pos and size are applied in its local space.
            if (mObje != null && ets == null)
            {
                Maskone.transform.parent = mObje.transform;
                TouXiang.transform.parent = mObje.transform;
                nKuangObject.gameObject.transform.parent = mObje.transform;
            }

            Maskone.transform.localScale = new Vector3(guideData.size.x / BeiShu, guideData.size.y / BeiShu, 1.0f);
            Maskone.transform.localPosition = new Vector3(guideData.pos.x, guideData.pos.y, Maskone.transform.localPosition.z);
            // The pointer offset defaults to half the highlight size plus 100 on each axis; a 200
            // by 80 highlight gives 200 and 140.
            float posX = guideData.size.x / 2 + 100; float posY = guideData.size.y / 2 + 100;

            // guideType 1 drops the vertical offset.
            if (guideData.guideType == 1)
            {
                posY = 0;                
            }

            // The "Dir" extra picks the pointer side. 0 keeps the offset above with no rotation, 1
            // flips it below and rotates -180, 2 moves it left and rotates 90, and 3 moves it
            // right and rotates -90. Without "Dir", only the vertical offset remains.
            ExtraType et = getExtraType(guideData, "Dir");
            float rot = 0.0f;
            if (et != null)
            {
                if (et.value == 0)
                {
                    posX = 0; rot = 0;
                }
                else if (et.value == 1)
                {
                    posX = 0; posY = -posY; rot = -180;
                }
                else if (et.value == 2)
                {
                    posX = -posX; posY = 0; rot = 90;
                }
                else if (et.value == 3)
                {
                    posY = 0; rot = -90;
                }
            }
            else
            {
                posX = 0;
            }

            TouXiang.transform.localEulerAngles = new Vector3(0.0f, 0.0f, rot);
            // The pointer takes the mask's z.
            TouXiang.transform.localPosition = new Vector3(guideData.pos.x + posX, guideData.pos.y + posY, Maskone.transform.localPosition.z);

            // The strings "null" and "none" in dec mean the step has no description.
            if (guideData.dec != "null" && guideData.dec != "none")
            {
                DecText.gameObject.SetActive(true);
                DecText.text = guideData.dec;
            }
            else
            {
                DecText.text = "";
                DecText.gameObject.SetActive(false);
            }


            // Re-parents the mask, frame and pointer under this panel while keeping their world
            // positions and the computed mask scale, so the layout done in the target's space
            // carries over.
            Vector3 tempPos = Maskone.transform.position;
            Vector3 scale = Maskone.transform.localScale;

            Maskone.transform.parent = gameObject.transform;
            nKuangObject.transform.parent = gameObject.transform;

            Maskone.transform.position = tempPos;
            Maskone.transform.localScale = scale;

            tempPos = TouXiang.transform.position;

            TouXiang.transform.parent = gameObject.transform;
            TouXiang.transform.position = tempPos;


            // The frame sits on the mask at unit scale, with the step's size as its sprite width
            // and height.
            nKuangObject.gameObject.transform.position = Maskone.transform.position;
            nKuangObject.gameObject.transform.localScale = Vector3.one;
            nKuangObject.width = guideData.size.x;
            nKuangObject.height = guideData.size.y;
            // Waits one frame before showing the pieces.
            yield return 0;
            mianPlane.SetActive(true);
            TouXiang.SetActive(true);
            nKuangObject.gameObject.SetActive(true);
            Maskone.SetActive(true);

            //需要等特效放完再出来
            ExtraType maskEt = getExtraType(guideData, "mask");
            if (maskEt != null)
            {
                // The value is in milliseconds, so 1500 waits 1.5 seconds.
                yield return new WaitForSeconds(maskEt.value / 1000.0f);
            }

            this.setEx(true);
        }

    }

    public void ShowMask(NewbieGuide guideData)
    {
        StartCoroutine(PlayMask(guideData));
    }

    /// <summary>
    /// Stores the target panel object and starts the watcher that closes the guide.
    /// </summary>
    public void setPlane(GameObject obj)
    {
        mObje = obj;

        StartCoroutine(isHasShow());
    }

    /// <summary>
    /// After one frame, if UIManager reports mObje as shown, the coroutine polls every frame and
    /// closes the guide once it is no longer shown. Otherwise it records the current map info and
    /// closes the guide when that changes.
    /// </summary>
    IEnumerator isHasShow()
    {
        yield return 0;
        if (ManagerTemplate<UIManager>.instance.isPanelShow(mObje))
        {
            if (mObje != null)
            {
                while (true)
                {
                    if (!ManagerTemplate<UIManager>.instance.isPanelShow(mObje))
                    {
                        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel", true);
                        break;
                    }
                    yield return 0;
                }
            }
        }
        else
        {
            //地图消息只要地图变化就是关闭
            SceneTemplate temp = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo();
            while (true)
            {
                if (temp != ManagerTemplate<MapSceneManager>.instance.getCurMapInfo())
                {
                    ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/NewbieGuide/NewbieGuidePanel", true);
                    break;
                }
                yield return 0;
            }
        }


    }


}
