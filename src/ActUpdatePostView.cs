/*
 * Lays out a vertical list of post entries for one label config, reusing item instances across
 * calls. SetInfo hides every existing item, then for each post id with a found content config it
 * takes the item at that index or clones the hidden template. It stacks each item below the first
 * by the summed heights of the items before it. Each item reports its own height back through
 * SetInfo's out parameter.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActUpdatePostView : MonoBehaviour {
    public GameObject nItem;
    public UIGrid nGrid;
    public UIScrollView nScroll;

    List<ActUpdatePostItem> nItemList = new List<ActUpdatePostItem>();
    Config.ActivityPostLabelConfig cfginfo; 

    // Use this for initialization
    void Start () {
        // The template only serves as a source for clones, so it is hidden and never shown as an
        // entry.
        nItem.SetActive(false);
    }
    
    public void SetInfo(Config.ActivityPostLabelConfig cfg)
    {
        //先隐藏
        foreach (var item in nItemList)
        {
            item.gameObject.SetActive(false);
        }

        // Running total of the heights already placed, used as the downward offset for the next
        // item.
        float ty = 0;
        for (int i = 0; i < cfg.postActId.Count; i++)
        {
            //获取post内容
            Config.PostContentIdConfig nconfig = ActivityManager.instance.GetDetilContentByID(cfg.postActId[i]);
            if (nconfig != null)
            {
                //初始化实例
                GameObject nObject = null;
                ActUpdatePostItem mItem = null;
                 
				Vector3 ttposition;
                // The item list grows only when the index passes its end, so instances from
                // earlier calls are reused.
                if (i >= nItemList.Count)//如果数量超出了，添加item
                {
					ttposition=nItem.transform.localPosition;
					ttposition.y=ttposition.y-i*1;
					nObject = Instantiate(nItem);
					mItem = nObject.GetComponent<ActUpdatePostItem>();
					//标签
					nObject.transform.parent = nItem.transform.parent;
					nObject.transform.localScale = nItem.transform.localScale;
					// Clones start at the template's position; the first item keeps it, and every
					// later item is moved below.
					nObject.transform.localPosition = nItem.transform.localPosition;
					
					nItemList.Add(mItem);

                }
                else
                {
					nObject = nItemList[i].gameObject;
					mItem = nItemList[i];
                }

                nObject.SetActive(true);
                //重置位置
                if (i != 0)
                {
                    // Positions are taken from the first item, not from the previous one. With
                    // heights 100 and 80, item 1 sits at first.y - 100 and item 2 at first.y -
                    // 180.
                    Vector3 tposition = nItemList[0].gameObject.transform.localPosition;
					tposition.y=tposition.y-ty;
                    nObject.transform.localPosition = tposition;
                }
                float nitemHeight = 0;
                // The item fills itself and returns its height, which must be added before the
                // next item is placed.
                mItem.SetInfo(cfg.postIndex, i + 1, nconfig, out nitemHeight);
                ty += nitemHeight;  
            }
        }
        // Moves the scroll view back to its start so the rebuilt list is shown from the top.
        nScroll.ResetPosition();
    }

}
