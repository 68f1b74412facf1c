/*
 * Lays out up to two cost lines under a grid by cloning a template item on demand and reusing the
 * clones; position 0 normally holds the currency cost and position 1 the goods cost. SetInfo looks
 * up the CfgReplace for an equipment's level and fills the lines for mode 0 (refresh) or 1
 * (transfer). It hides unused lines and returns whether every shown cost can be paid, which the
 * page stores as isCan. CurrentUseCostItem reads the material id for the page's material panel,
 * and RestCostSlot hides all lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;

public class CraftPageRefreshCostView : MonoBehaviour 
{
    public GameObject nItem;
    public UIGrid nGrid;

    private List<CraftPageRefreshCostItem> CraftCostList = new List<CraftPageRefreshCostItem>();

    public int CurrentUseCostItem()
    {
        try
        {
            // An inactive view, or no active line, gives -1. Otherwise the first active line
            // decides, and if its goods sprite name does not parse, the catch returns -1 without
            // trying later lines.
            if (!this.gameObject.activeSelf)
                return -1;
            for (int i = 0; i < CraftCostList.Count; i++)
                if (CraftCostList[i].gameObject.activeSelf)
                    return Convert.ToInt32(CraftCostList[i].nCostGoodsSp.spriteName);
            return -1;
        }
        catch (Exception)
        {
            return -1;
        }
    }

    void Start()
    {
        // The template stays hidden; only its clones are shown.
        nItem.SetActive(false);
    }

    public void RestCostSlot()
    {
        for (int i = 0; i < CraftCostList.Count; i++)
        {
            CraftCostList[i].gameObject.SetActive(false);
        }
    }

    public bool SetInfo(int index, InvGameItem item , InvGameItem costItem)
    {
        CfgReplace cfg = null;

        if(costItem !=null)
        {
            // The level comes from costItem when it is set, otherwise from item. The page passes
            // nFirstItem as costItem, so once the first equipment is placed, its level and inner
            // level pick the config.
            cfg = ManagerTemplate<CraftManager>.instance.GetCraftRefreshCfg(costItem.itemcfg.level, costItem.itemcfg.innerLevel);
        }
        else
        {
            cfg = ManagerTemplate<CraftManager>.instance.GetCraftRefreshCfg(item.itemcfg.level, item.itemcfg.innerLevel);
        }

        // Both flags start true, so a cost kind the config lacks counts as paid; with no config at
        // all the result is true and all lines hide.
        bool currMove = true, goodsMove = true;
		
		//货币和道具显示 只支持两种材料
        bool  currActive = false, goodsActive = false;

        if (cfg != null)
        {
            if (index == 0)
            {

                // 洗练材料 首席货币
                if (cfg.replaceCurrencyCost.Count > 0)
                {
                    GameObject go = null;
                    CraftPageRefreshCostItem pr = null;

                    // A clone is made only when no line exists yet. Clones copy the template's
                    // parent, position and scale, and the grid repositions them at the end.
                    if (CraftCostList.Count < 1)
                    {
                        go = UnityEngine.Object.Instantiate(nItem);

                        go.transform.parent = nItem.transform.parent;
                        go.transform.localPosition = nItem.transform.localPosition;
                        go.transform.localScale = nItem.transform.localScale;

                        pr = go.GetComponent<CraftPageRefreshCostItem>();

                        CraftCostList.Add(pr);
                    }
                    else
                    {
                        go = CraftCostList[0].gameObject;
                        pr = CraftCostList[0];
                    }

                    go.SetActive(true);

                    currMove = pr.SetInfo(1, cfg);

                    currActive = true;
                }

                // 洗练材料 显示的道具
                if (cfg.replaceGoodsCost.Count > 0)
                {
                    GameObject go = null;
                    CraftPageRefreshCostItem pr = null;

                    // If the currency block was skipped while the list was empty, this clone
                    // becomes position 0. That is why a one-line list is shown below when either
                    // kind is active.
                    if (CraftCostList.Count < 2)
                    {
                        go = UnityEngine.Object.Instantiate(nItem);

                        go.transform.parent = nItem.transform.parent;
                        go.transform.localPosition = nItem.transform.localPosition;
                        go.transform.localScale = nItem.transform.localScale;

                        pr = go.GetComponent<CraftPageRefreshCostItem>();

                        CraftCostList.Add(pr);
                    }
                    else
                    {
                        go = CraftCostList[1].gameObject;
                        pr = CraftCostList[1];
                    }

                    go.SetActive(true);
                    goodsMove = pr.SetInfo(2, cfg);

                    goodsActive = true;
                }
            }
            else if( index == 1)
            {
                // 转移材料 首席货币
                if (cfg.extendCurrencyCost.Count > 0)
                {
                    GameObject go = null;
                    CraftPageRefreshCostItem pr = null;

                    if (CraftCostList.Count < 1)
                    {
                        go = UnityEngine.Object.Instantiate(nItem);

                        go.transform.parent = nItem.transform.parent;
                        go.transform.localPosition = nItem.transform.localPosition;
                        go.transform.localScale = nItem.transform.localScale;

                        pr = go.GetComponent<CraftPageRefreshCostItem>();

                        CraftCostList.Add(pr);
                    }
                    else
                    {
                        go = CraftCostList[0].gameObject;
                        pr = CraftCostList[0];
                    }

                    go.SetActive(true);
                    currMove = pr.SetInfo(3, cfg);

                    currActive = true;
                }

                // 转移材料 显示的道具
                if (cfg.extendGoodsCost.Count > 0)
                {
                    GameObject go = null;
                    CraftPageRefreshCostItem pr = null;

                    if (CraftCostList.Count < 2)
                    {
                        go = UnityEngine.Object.Instantiate(nItem);

                        go.transform.parent = nItem.transform.parent;
                        go.transform.localPosition = nItem.transform.localPosition;
                        go.transform.localScale = nItem.transform.localScale;

                        pr = go.GetComponent<CraftPageRefreshCostItem>();

                        CraftCostList.Add(pr);
                    }
                    else
                    {
                        go = CraftCostList[1].gameObject;
                        pr = CraftCostList[1];
                    }

                    go.SetActive(true);
                    goodsMove = pr.SetInfo(4, cfg);

                    goodsActive = true;
                }


            }
        }

        // 是否显示
        if (CraftCostList.Count == 1)
        {
            // With one line, it shows if either kind is active. With two lines, each follows its
            // own kind, so a config with goods but no currency hides position 0.
            CraftCostList[0].gameObject.SetActive(currActive ? true : goodsActive);
        }
        else if (CraftCostList.Count == 2)
        {
            CraftCostList[0].gameObject.SetActive(currActive);
            CraftCostList[1].gameObject.SetActive(goodsActive); 
        }

        nGrid.Reposition();

        return (currMove && goodsMove) ? true : false;
    }
}
