/*
 * Builds the battlefield choice list each time the view is enabled, then plays a two-stage scale
 * tween. OnEnable reads the battle config table from CrossServiceBattleManager. When that table
 * exists, it fills one row per config entry and starts the first tween. Rows are cloned from a
 * template the first time they are needed and reused afterwards. Start hides the template and
 * chains the second tween to the first one's finish.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;

public class ChooseBattleFieldView : MonoBehaviour
{

    /// <summary>
    /// The template row: it is cloned for each config entry and hidden in Start.
    /// </summary>
    public GameObject nItem;

   private CrossServiceBattleConfigTbl nCSBcfg;

    /// <summary>
    /// Rows created so far, indexed like the config data; rows beyond the current data count keep
    /// their previous state.
    /// </summary>
    List<ChooseBattleFieldItem> ChooseBattleItemList = new List<ChooseBattleFieldItem>();

    void OnEnable()
    {

        nCSBcfg = ManagerTemplate<CrossServiceBattleManager>.instance.nCSBattleCfg;
        if (nCSBcfg != null)
        {
            SetInfo();

            StartTween();
        }
    }

    void Start()
    {
        nItem.SetActive(false);

       // The finish of the first TweenScale triggers ScaleController, which plays the second, so
       // the order of the TweenScale components on this object matters.
       GetComponents<TweenScale>()[0].AddOnFinished(ScaleController);
    }

    void StartTween()
    {
        GetComponents<TweenScale>()[0].ResetToBeginning();
        GetComponents<TweenScale>()[0].Play();
    }

    public void ScaleController()
    {
        GetComponents<TweenScale>()[1].ResetToBeginning();
        GetComponents<TweenScale>()[1].Play();
    }

    void SetInfo()
    {
        int nLv = PlayerManager.me.lv;
        for (int i = 0; i < nCSBcfg.data.Count; i++)
        {
            CrossServiceBattleConfig tempData = nCSBcfg.data[i];
            if (tempData != null)
            {
                GameObject nChooseBattleFieldObj = null;
                ChooseBattleFieldItem item = null;
                // A new row is cloned only when the index passes the list's length; each row sits
                // 172 units lower than the one before, so i = 2 is placed 344 below the template.
                if (i >= ChooseBattleItemList.Count)
                {
                    Vector3 tempPos = nItem.transform.localPosition;
                    tempPos.y -= 172* i;

                    nChooseBattleFieldObj = Instantiate(nItem);
                    item = nChooseBattleFieldObj.GetComponent<ChooseBattleFieldItem>();

                    nChooseBattleFieldObj.transform.parent = nItem.transform.parent;
                    nChooseBattleFieldObj.transform.localScale = nItem.transform.localScale;
                    nChooseBattleFieldObj.transform.localPosition = tempPos;

                    ChooseBattleItemList.Add(item);

                }
                else
                {
                    nChooseBattleFieldObj = ChooseBattleItemList[i].gameObject;
                    item = ChooseBattleItemList[i];

                }

                nChooseBattleFieldObj.SetActive(true);
                // The button state is set here from the level range, and item.SetInfo then applies
                // the same inclusive check again.
                if (nLv >= tempData.needLv.baseLv && nLv <= tempData.needLv.topLv)
                {
                    nChooseBattleFieldObj.GetComponentInChildren<UIButton>().isEnabled = true;
                }
                else
                {
                    nChooseBattleFieldObj.GetComponentInChildren<UIButton>().isEnabled = false;
                }
                item.SetInfo(tempData);
            }
        }
    }
}
