/*
 * Chapter dungeon button. setInfo fills the name and icon and lays out up to three star sprites
 * around nXingPos, lighting curNum of them white and the rest black. An allNum of 0 makes a plain
 * button that shows no stars; on click it only moves the selection effect. Otherwise OnClick
 * forwards the stored name, id, sprite name and star counts to mainPlane.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;


public class DungeonBT : MonoBehaviour
{
    public int mDungeonId = -1;

    public GameObject objEffect;
    public UILabel nameUI;
    public UIButton sprEx;
    public SpriteAtlasLoader sprExtt;
    public NewChaptePlane mainPlane;
    public GameObject nXingPos;

    public List<UISprite> xingSprite = new List<UISprite>();

    public int mCurNum = 0;
    public int mMaxNum = 0;


    /// <summary>
    /// True for the plain variant set up when allNum is 0; OnClick returns early while it is set.
    /// </summary>
    bool isExBT = false;//虚拟按钮,后面可以扩展一个开启 

    private bool mIsSuo = false;
    
    public void setSuo(bool isShow)
    {
        mIsSuo = isShow;
    }
    public void setInfo(string name,string icon, int dungeonId, int allNum, int curNum)
    {
        isExBT = false;
        sprEx.normalSprite = "xxx";//剧情副本

        // Returns before the id and star counts are assigned; isExBT alone stops OnClick from
        // forwarding.
        if (allNum == 0)//剧情副本 按钮,后面可能会改回来
        {
            nameUI.text = name;
            sprExtt.SetAsset("dungeon","dungeon", icon);
            xingSprite[0].gameObject.SetActive(false);
            xingSprite[1].gameObject.SetActive(false);
            xingSprite[2].gameObject.SetActive(false);
            isExBT = true;
            return;
        }


        nameUI.text = name;
        mDungeonId = dungeonId; 
        sprExtt.SetAsset("dungeon", "dungeon", icon);
        mCurNum = curNum;
        mMaxNum = allNum;
        if (allNum == 1)
        {
            xingSprite[0].gameObject.SetActive(true);
            xingSprite[0].gameObject.transform.localPosition = nXingPos.transform.localPosition;
            xingSprite[1].gameObject.SetActive(false);
            xingSprite[2].gameObject.SetActive(false);
        }else if (allNum == 2)
        {
            xingSprite[0].gameObject.SetActive(true);
            // Two stars sit 17 units either side of nXingPos; three stars sit at -34, 0 and +34.
            xingSprite[0].gameObject.transform.localPosition = nXingPos.transform.localPosition - new Vector3(17,0,0);
            xingSprite[1].gameObject.SetActive(true);
            xingSprite[1].gameObject.transform.localPosition = nXingPos.transform.localPosition + new Vector3(17, 0, 0);
            xingSprite[2].gameObject.SetActive(false);
        }else if(allNum ==3)
        {
            xingSprite[0].gameObject.SetActive(true);
            xingSprite[0].gameObject.transform.localPosition = nXingPos.transform.localPosition - new Vector3(34, 0, 0);
            xingSprite[1].gameObject.SetActive(true);
            xingSprite[1].gameObject.transform.localPosition = nXingPos.transform.localPosition - new Vector3(0, 0, 0);
            xingSprite[2].gameObject.SetActive(false);
            xingSprite[2].gameObject.transform.localPosition = nXingPos.transform.localPosition + new Vector3(34, 0, 0);
        }

        // This loop sets the final visibility (i < allNum) over the branch above, so for allNum 3
        // all three show. Example: allNum 3, curNum 2 lights stars 0 and 1 white and star 2 black.
        for(int i=0;i< xingSprite.Count; i++)
        {
            xingSprite[i].gameObject.SetActive(i < allNum);
            if(i < curNum)
            {
                xingSprite[i].color = Color.white;
            }
            else
            {
                xingSprite[i].color = Color.black;
            }
        }
    }

    public void setSelect(bool isShow)
    {
        if(isShow)
        {
            // Moves the shared selection effect onto this button; passing false leaves it where it
            // is.
            objEffect.transform.position = this.gameObject.transform.position;
        }
    }
    
    void OnClick()
    {
        setSelect(true);
        if(isExBT)
        {
            return;
        }
        if (mDungeonId!=-1)
        {
            mainPlane.ButtonOnClick(nameUI.text, mDungeonId, sprEx.normalSprite, mCurNum, mMaxNum);
        }
    }
}
