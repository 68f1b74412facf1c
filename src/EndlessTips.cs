/*
 * Shows short messages in a wrapped scroll list. Each message scrolls the view up 44 units, fills
 * the entry whose index the wrap content last reported, and plays that entry's tween. totalcount
 * counts up to three live tips, and TipsFinish hides the view once the count drops to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessTips : MonoBehaviour
{

    public UIScrollView  scrollview;
    public UIWrapContent wrapcontent;

    public List<EndlessContent> econtentlist = new List<EndlessContent>();

    int count = 0;

    int totalcount = 0;

    void Start()
    {
        wrapcontent.onInitializeItem = OnInitializeItem;
    }



    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // The most recently initialized wrap index picks the entry that the next message reuses.
        count = wrapIndex;
    }

    void Dosomething()
    {
        Vector3 tmpv3 = new Vector3(0, 44, 0);

        scrollview.MoveRelative(tmpv3);
    }





    public void InsertMessage(string message)
    {
        scrollview.gameObject.SetActive(true);

        PlayTips(message);
    }

    void PlayTips(string message)
    {
        Dosomething();
      
        econtentlist[count].txtContent.text = message;

       
        
        econtentlist[count].twcontent.Play(true);


        if (totalcount<3)
        {
        totalcount++;
        }


    }

    public void TipsFinish()
    {
        totalcount--;
        if (totalcount==0)
        {
            scrollview.gameObject.SetActive(false);
        }

    }


}
