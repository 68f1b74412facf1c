/*
 * Fills a ranking list. ActivityRankInfo holds one row's rank, name and value, and
 * ActivityRankTitle holds the three column headings. ActivityRankView.setInfo writes the headings,
 * then reuses or clones row objects from a hidden template, one per entry. Rows beyond the current
 * entries are hidden rather than destroyed, so the pool only grows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityRankInfo
{
    private int no;
    private string name;
    private int value;

    public ActivityRankInfo(int no, string name, int value)
    {
        this.no = no;
        this.name = name;
        this.value = value;
    }

    public int No
    {
        get
        {
            return no;
        }
        set
        {
            no = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public int Value
    {
        get
        {
            return value;
        }
        set
        {
            this.value = value;
        }
    }
}

public class ActivityRankTitle
{
    private string noTitle;
    private string nameTitle;
    private string valueTitle;

    public ActivityRankTitle(string no, string name, string value)
    {
        this.noTitle = no;
        this.nameTitle = name;
        this.valueTitle = value;
    }

    public string NoTitle
    {
        get
        {
            return noTitle;
        }
        set
        {
            noTitle = value;
        }
    }

    public string NameTitle
    {
        get
        {
            return nameTitle;
        }
        set
        {
            nameTitle = value;
        }
    }

    public string ValueTitle
    {
        get
        {
            return valueTitle;
        }
        set
        {
            valueTitle = value;
        }
    }
}

public class ActivityRankView : UIViewBase
{
    public UILabel rankTitle;
    public UILabel rankNO;
    public UILabel rankName;
    public UILabel rankValue;
    public UILabel myRank;
    public GameObject item;

    /// <summary>
    /// Pool of rows cloned from the template; setInfo adds to it but never removes from it.
    /// </summary>
    private List<ActivityRankItem> items = new List<ActivityRankItem>();

    void Start()
    {
        // The template stays hidden and serves only as the clone source.
        item.SetActive(false);
    }

    public void setInfo(ActivityRankInfo[] rankInfo, string title, ActivityRankTitle art, int myrank,long playerId,bool isPlayer)
    {
        rankTitle.text = title;
        rankNO.text = art.NoTitle;
        rankName.text = art.NameTitle;
        rankValue.text = art.ValueTitle;

        Transform parent = item.transform.parent;
        Vector3 baseScale = item.transform.localScale;

        int length = rankInfo.Length;
        int shownNum = 0;
        for (int i = 0; i < length; i++)
        {
            GameObject obj = null;
            ActivityRankItem temp = null;
            if (i >= items.Count)
            {
                Vector3 pos = item.transform.localPosition;
                // Row i is placed 60 units below the template per index, so row 0 sits at the
                // template's own position; with the template at y 100, row 3 lands at y -80.
                pos.y -= 60 * i;
                obj = Instantiate(item);
                temp = obj.GetComponent<ActivityRankItem>();
                // Parent and scale are copied from the template so clones match it in the layout.
                obj.transform.parent = parent;
                obj.transform.localScale = baseScale;
                obj.transform.localPosition = pos;
                items.Add(temp);
            }
            else
            {
                obj = items[i].gameObject;
                temp = items[i];
            }

            shownNum += 1;
            obj.SetActive(true);

            temp.setInfo(rankInfo[i], isPlayer, playerId);
        }
        // A rank of 0 means the player is not on the list.
        if (myrank == 0)
        {
            myRank.text = "未上榜";
        }
        else
        {
            myRank.text = myrank + "名";
        }
        // After a call with 5 entries followed by one with 3, rows 3 and 4 are hidden.
        for (int i = 0; i < items.Count; i++)
        {
            if (i >= shownNum)
            {
                items[i].gameObject.SetActive(false);
            }
        }
    }
}
