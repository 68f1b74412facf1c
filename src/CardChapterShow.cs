/*
 * Lists every card chapter and totals the collected combinations and attribute bonuses. The first
 * SetShow call creates one CardChapterItem per chapter config and fills in the total combination
 * count. Later calls only refresh the existing items by index, the property labels and the
 * activated count.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;
using Config;

public class CardChapterShow : UIViewBase
{

    public UILabel nonePropertyLabel;
    public UILabel propertyValueLabel;
    public UIGrid ChapterGrid;
    public CardChapterItem CardChapterItem;
    public GameObject rightShow;

    public UILabel HasAmount;
    public UILabel AllAmount;
    public UILabel PopertyLabel;
    public bool isFirst = true;

    /// <summary>
    /// Items are kept in the same order as the chapter config list; a refresh pairs items[i] with
    /// li[i], so the config list must not get shorter than items.
    /// </summary>
    private List<CardChapterItem> items = new List<CardChapterItem>();

    /// <summary>
    /// 设置显示章节表
    /// </summary>
    public void SetShow()
    {
        List<CfgPlayerCardChapter> li = CardManager.instance.CardChapterTpl.data;
        if (isFirst)
        {
            isFirst = false;
            //设置章节信息
            if (li.Count != 0)
            {
                for (int i = 0; i < li.Count; i++)
                {
                    //根据章节的数量创建预制件
                    GameObject trueItems = NGUITools.AddChild(ChapterGrid.gameObject, CardChapterItem.gameObject);
                    CardChapterItem item = trueItems.GetComponent<CardChapterItem>();
                    items.Add(item);
                 
                    item.ShowChapter(li[i]);

                }
                ChapterGrid.Reposition();

                
            }


            //获取问题卡牌章节包含的卡牌共有多少
            List<CfgPlayerCardCombination> allList = CardManager.instance.cardCombinationTpl.data;
            // Total across all chapters, written only on the first call.
            AllAmount.text = allList.Count.ToString();



            AddPoperty(CardManager.instance.attrDic);

            // Counts activated combinations from CardManager rather than from the chapter items.
            int aleardyHasCount = CardManager.instance.combination_ids.Length;

            HasAmount.text = aleardyHasCount.ToString();//combination_ids 激活套牌个数

        }
        else//否则刷新
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].ShowChapter(li[i]);
            }
            ChapterGrid.Reposition();

            AddPoperty(CardManager.instance.attrDic);

            int aleardyHasCount = CardManager.instance.combination_ids.Length;

            HasAmount.text = aleardyHasCount.ToString();//combination_ids 激活套牌个数
        }
      

    }

    /// <summary>
    /// 设置已经开启章节总属性加成
    /// </summary>
    public void AddPoperty(Dictionary<byte, int> attrDic)
    {
        // Same layout as the detail view's attribute labels; an empty dictionary puts placeholder
        // text into nonePropertyLabel, otherwise that label is cleared.
        PopertyLabel.text = string.Empty;
        propertyValueLabel.text = string.Empty;
        byte key;
        foreach (var item in attrDic.Keys)
        {
            key = item;
            PopertyLabel.text += "[6a9ebf]" + OTManager.Get("property_" + ((PlayerProperty.IntPropertyUpdateType)key).ToString()) + "[-]\n";
            propertyValueLabel.text += "[-][a5c1d3]" + attrDic[key] + "[-]\n";
        }

        if (string.IsNullOrEmpty(PopertyLabel.text))
        {
            nonePropertyLabel.text = "获得图鉴组合后激活属性";
        }
        else
        {
            nonePropertyLabel.text = string.Empty;
        }

    }

    /// <summary>
    /// 设置隐藏章节图
    /// </summary>
    public void SetHide()
    { 
        // Only the right-hand area is hidden; the chapter grid stays visible.
        rightShow.SetActive(false);
    }

}
