/*
 * Shows the results of a one-key main-line sweep as a list of reward rows that appear one at a
 * time. On enable it destroys the rows from the last run and waits for
 * DungeonsManager.nMainLineOneKeyResp. It then builds one row per award from the hidden nTempItem
 * template, placing each row 230 units below the one before. Next it scrolls the view down as each
 * row is revealed and turns on an effect object after the last row. The "SAO_DANG_START" event is
 * sent with true on enable and with false on disable or destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;

public class DungeonShaoDangPlane : UIViewBase
{
    public UIScrollView nScrollView;
    public GameObject nTempItem;
    public DungeonsView nDungeonView;
    
    public GameObject nEffectObject;
    public GameObject nBaiObject;
    public GameObject nMaskObject;

    /// <summary>
    /// Row components from the current run; entry i shows award i and is destroyed and cleared at
    /// the start of the next run.
    /// </summary>
    List<ShaoTangBT> nItemList = new List<ShaoTangBT>();

    void OnEnable()
    {
        StartCoroutine(playFun());
        SendSaoDangMess(true);
    }

    void OnDisable()
    {
        SendSaoDangMess(false);
    }

    void OnDestroy()
    {
        SendSaoDangMess(false);
    }

    void SendSaoDangMess(bool isStart)
    {
        // Sends the event with the EventManager instance as the sender, so listeners get only the
        // isStart flag as the payload.
        PrireLin.Managers.EventManager.instance.DispatchEvent(
          PrireLin.Managers.EventManager.instance, "SAO_DANG_START", isStart);
    }

    IEnumerator playFun()
    {
        // The mask stays on while the sequence plays and is turned off only after the last row has
        // been revealed.
        nMaskObject.SetActive(true);
        nEffectObject.SetActive(false);
        nTempItem.SetActive(false);
        for (int i = 0; i < nItemList.Count; i++)
        {
            Destroy(nItemList[i].gameObject);
        }
        nItemList.Clear();
        nScrollView.ResetPosition();

        // About five seconds, counted down by deltaTime each frame. If no response arrives in that
        // time, the panel deactivates itself, and in Unity that also stops this coroutine.
        float timpDp = 5;
        while (ManagerTemplate<DungeonsManager>.instance.nMainLineOneKeyResp == null)
        {
            if ((timpDp -= Time.deltaTime) < 0)
            {
                gameObject.SetActive(false);
            }
            yield return 0;
        }
        if (null != nDungeonView)
            nDungeonView.OnOpenStartPanel();

        Vector3 posNext = nTempItem.transform.localPosition;
        nMaskObject.SetActive(true);
        for (int i = 0; i < ManagerTemplate<DungeonsManager>.instance.nMainLineOneKeyResp.awards.Length; i++)
        {
            MainLineAward mla = ManagerTemplate<DungeonsManager>.instance.nMainLineOneKeyResp.awards[i];
            GameObject go = null;
            ShaoTangBT mb = null;
            // A row is instantiated from the template whenever the list has no entry for index i
            // yet.
            if (nItemList.Count <= i)
            {
                go = Instantiate(nTempItem);
                mb = go.GetComponent<ShaoTangBT>();
                nItemList.Add(mb);
            }
            else
            {
                go = nItemList[i].gameObject;
                mb = nItemList[i];
            }
            // setInfo runs while the row is active, and the row is then hidden again so that only
            // the reveal loop below shows it. Awards are numbered from 1.
            go.SetActive(true);
            mb.setInfo(mla, i + 1);
            go.SetActive(false);

            // With the template at y = 0, rows go to y = 0, -230, -460, and so on. They share the
            // template's parent and scale.
            go.transform.parent = nTempItem.transform.parent;
            go.transform.localPosition = posNext;
            go.transform.localScale = nTempItem.transform.localScale;
            posNext.y -= 230;

            // The first row is visible at once, before any scrolling starts.
            if (i == 0)
                go.SetActive(true);

            Vector3 jianVec = new Vector3(0,100,0);
            // After the loop this places nBaiObject 100 above the next free slot. With three rows,
            // posNext ends at -690 and nBaiObject sits at -590.
            nBaiObject.transform.localPosition = posNext + jianVec;
        }
        // The response is cleared once it has been used, so the next opening waits for a new one.
        ManagerTemplate<DungeonsManager>.instance.nMainLineOneKeyResp = null;

        nScrollView.ResetPosition();
        // posY grows by 230 for each revealed row and gives how far the view must scroll to show
        // that row.
        float posY = 0;
        bool isStar = false;
        for (int i = 0; i < nItemList.Count; i++)
        {
            ShaoTangBT stb = nItemList[i];
            posY+=230;
            stb.gameObject.SetActive(true);
             
            while (true)
            {
                Vector3 tempPos = nScrollView.gameObject.transform.localPosition;


                // The view scrolls by -0.6 each frame until it is within 406 of posY. For example,
                // at the third row posY is 690, so scrolling continues until the view's y reaches
                // at least 284.
                if (posY - tempPos.y > 406)
                {
                    nScrollView.Scroll(-0.6f);
                }
                else
                {
                    // This runs only once, on the last row: after a one-second pause it adds 130
                    // more to the scroll target and turns on the effect, and the loop then keeps
                    // scrolling to reach the new target.
                    if (!isStar && (i == nItemList.Count - 1))
                    {
                        yield return new WaitForSeconds(1.0f);
                        posY += 130;
                        nEffectObject.SetActive(true);
                        isStar = true;
                    }
                    else
                    {
                        break;
                    }
                }
                yield return 0;
            }
            // One-second pause between reveals.
            yield return new WaitForSeconds(1.0f);
        }
        nMaskObject.SetActive(false);
        nEffectObject.SetActive(true);
        // The scroll position at the end of the reveal becomes the reference point for showing or
        // hiding the effect.
        StartCoroutine(showEffect(nScrollView.gameObject.transform.localPosition.y));
        ManagerTemplate<DungeonsManager>.instance.nMainLineOneKeyResp = null;
        yield return 0;

    }

    private IEnumerator showEffect(float y)
    {
        while (true)
        {
            // The effect is hidden once the view moves more than 130 below the reference. With a
            // reference of 414 it hides below 284. This runs every frame until the component's
            // coroutines stop.
            if (nScrollView.gameObject.transform.localPosition.y < y - 130)
            {
                nEffectObject.SetActive(false);
            }
            else
            {
                nEffectObject.SetActive(true);
            }
            yield return 0;
        }
    }
}
