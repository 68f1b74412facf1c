/*
 * Shows one card chapter's combinations and the total attribute bonus. SetChapterDetialShow takes
 * the chapter's combination list from CardManager, sorts it so combinations ready to activate come
 * first, and fills a fixed pool of MAX_PERFAN CombineItem copies created on the first call. The
 * grid then orders the shown entries by their object names. SetPopertyShow writes attribute names
 * and values into two parallel labels, and the return button goes back to the chapter list through
 * a notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;
using Config;

public class CardChapterDetialShow : UIViewBase
{
    /// <summary>
    /// Pool size; a chapter with more combinations than this shows none of them.
    /// </summary>
    public const int MAX_PERFAN = 15;
    public UILabel propertyValueLabel;
    public UILabel nonePropertyValueLabel;
    public UIButton ReturnBtn;
    public UILabel PopertyLabel;
    public UIGrid CombineList;
    public UIScrollView scrollView;
    public CombineItem combineItem;

    private List<CombineItem> CombineItems = new List<CombineItem>();
    /// <summary>
    /// If chapterID is not in CardCombinDic, this keeps the list from the previous call, or an
    /// empty list before any call.
    /// </summary>
    private List<CfgPlayerCardCombination> cfgs = new List<CfgPlayerCardCombination>();

    void Awake()
    {
        UIEventListener.Get(ReturnBtn.gameObject).onClick = OnClickReturnBtn;
    }
    void OnEnable()
    {
        
    }
    void OnClickReturnBtn(GameObject go)
    {
        Facade.Instance.SendNotification("OPEN_CARD_ACTIVATE_PANEL");
    }

    /// <summary>
    /// 设置章节详情界面
    /// </summary>
    /// <param name="chapterID"></param>
    public void SetChapterDetialShow(int chapterID)
    {
      

        //获取对应ID的章节名称里面的cardCombinationDefId
        if (CardManager.instance.CardCombinDic.ContainsKey(chapterID))
        {
            cfgs = CardManager.instance.CardCombinDic[chapterID];

            // Sorts the list stored in CardManager in place. Combinations that can be activated
            // now come first; within the same group, lower ids come first.
            cfgs.Sort(delegate(CfgPlayerCardCombination item2, CfgPlayerCardCombination item1)
            {

                // The comparer's item1 is its second argument, so the A flags describe the second
                // item and the B flags the first. A combination already activated for this chapter
                // never counts as activatable. Example: ids 3 (activatable), 1 and 2 (not
                // activatable) end up ordered 3, 1, 2.
                bool activedA = CardManager.instance.GetCombineListByChapterId(chapterID).Exists(h => h == item1.combinationId);
                bool activedB = CardManager.instance.GetCombineListByChapterId(chapterID).Exists(h => h == item2.combinationId);
                bool canActiveA = CardManager.instance.canActiveCombine(item1) && !activedA;
                bool canActiveB = CardManager.instance.canActiveCombine(item2) && !activedB;
                if (!canActiveA)
                    if (canActiveB)
                    {
                        return -1;
                    }
                if (canActiveA && !canActiveB)
                {
                    return 1;
                }
                if (!(canActiveA^canActiveB))
                    if (item2.combinationId<item1.combinationId)
                    {
                        return -1;
                    }
                    else if (item2.combinationId > item1.combinationId)
                    {
                        return 1;
                    }
                return 0;
            });
        }

        if (cfgs != null)
        {
            //检查就是CombineItems的数量是否少于cfgs
           
            if (CombineItems.Count == 0)
            {
                // Pool is built once and reused on later calls.
                for (int i = 0; i < MAX_PERFAN; i++)
                {
                    GameObject trueItems = NGUITools.AddChild(CombineList.gameObject, combineItem.gameObject);
                    CombineItem item = trueItems.GetComponent<CombineItem>();
                    CombineItems.Add(item);
                }
            }

            for (int i = 0; i < MAX_PERFAN; i++)
            {
                CombineItems[i].gameObject.SetActive(false);
            }
            
            // When there are too many entries, an error is logged and every pool item stays
            // hidden.
            if (CombineItems.Count < cfgs.Count)// out of index
            {
                JZLog.LogError("out of index","");
            }
            else
            {
                for (int i = 0; i < cfgs.Count;i++ )
                {
                    CombineItems[i].cfg = cfgs[i];
                    CombineItems[i].chapterId = chapterID;
                    // Each item is named after what SetInfo returns; with alphabetic sorting the
                    // grid orders items by these names as strings, not by the sorted list.
                    CombineItems[i].gameObject.name = CombineItems[i].SetInfo().ToString();
                    CombineItems[i].gameObject.SetActive(true);
                }
            }
            CombineList.sorting = UIGrid.Sorting.Alphabetic;
            CombineList.Reposition();
 
            //设置属性面板信息
            SetPopertyShow(CardManager.instance.attrDic);
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 设置属性面板信息
    /// </summary>
    public void SetPopertyShow(Dictionary<byte, int> attrDic)
    {
        PopertyLabel.text = string.Empty;
        propertyValueLabel.text = string.Empty;
        nonePropertyValueLabel.gameObject.SetActive(false);
        byte key;
        // Writes one line per attribute to each label so the two columns line up; the name comes
        // from the OT key "property_" plus the IntPropertyUpdateType member name for that byte.
        foreach (var item in attrDic.Keys)
        {
            key = item;
            PopertyLabel.text += "[6a9ebf]"+ OTManager.Get("property_" + ((PlayerProperty.IntPropertyUpdateType)key).ToString()) + "[-]\n";
            propertyValueLabel.text += "[a5c1d3]" + attrDic[key] + "[-]\n";
        }

        // An empty dictionary leaves the value label empty, so the placeholder label is shown.
        if (string.IsNullOrEmpty(propertyValueLabel.text))
        {
            nonePropertyValueLabel.gameObject.SetActive(true);
        }
    }



    
}
