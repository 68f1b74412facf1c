/*
 * Skill column icon for the mount skill panel. SetInfo shows a row's skill sprite, or a
 * placeholder when the row is null, and tints it black for a locked skill. Clicking an icon that
 * has a row opens a text tip with the skill description, with "~n" turned into line breaks.
 */
using UnityEngine;
using Config;

/// <summary>
/// 多列显示
/// </summary>
public class NewRideSkillBt : MonoBehaviour {

    public UISprite nSkilSpr;
    DataMountSkill mDataMountSkill; 
    public GameObject nTips; //激活
    public void SetInfo(DataMountSkill mst = null, bool isGray = false)
    {
        mDataMountSkill = mst;
        if (mst != null)
        {
            nSkilSpr.spriteName = mst.skillRes;
        }
        else
        {
            nSkilSpr.spriteName = "xxxxx";
        }
        if (isGray)
        {
            nSkilSpr.color = Color.black;
        }
        else
        {
            nSkilSpr.color = Color.white;
        }

    }
    void OnClick()
    {
        if (mDataMountSkill != null)
        {
            TextTip.show("请填写标题", mDataMountSkill.skillDes.Replace("~n", "\n"));
        }
    }

    public void Clear()
    {
    }
}
