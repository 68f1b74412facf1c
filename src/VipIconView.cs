/*
 * Draws a VIP level with up to three sprites and sizes the widget to fit them. setVipLV picks
 * sprite names from the level's digits, shows or hides the second and third sprites, and then
 * calls UpdateWidth. Until then, Start gives a fixed size of 70 by 26.
 */
using UnityEngine;

public class VipIconView : UIWidget
{
    public UISprite sp0;
    public UISprite sp1;
    public UISprite sp2;

    // Use this for initialization
    void Start()
    {
        width = 70;
        height = 26;
    }

    public void UpdateWidth()
    {
        width = 0;
        // The width stays 0 if sp0 is inactive. Otherwise it is sp0 plus each active sprite of sp1
        // and sp2.
        if(sp0.gameObject.activeSelf)
        {
            width += sp0.width;
            if (sp1.gameObject.activeSelf)
            {
                width += sp1.width;
            }
            if (sp2.gameObject.activeSelf)
            {
                width += sp2.width;
            }
        }
    }

    public void setVipLV(int lv)
    {
        // Levels of two or more digits use their first two digits, one sprite each. For example,
        // 15 gives VIP_BT_21 and VIP_BT_25. When the first two digits are 9 and 8, a fixed set of
        // three sprites is used instead.
        if (lv > 9)
        {
            sp1.gameObject.SetActive(true);
            sp2.gameObject.SetActive(true);
            char[] charArray = lv.ToString().ToCharArray();
            if (charArray[0] == '9' && charArray[1] == '8')
            {
                sp0.spriteName = "VIP_TB_15";
                sp1.spriteName = "VIP_TB_16";
                sp2.spriteName = "VIP_TB_17";
            }
            else
            {
                sp0.spriteName = "VIP_BT_30";
                sp1.spriteName = "VIP_BT_2" + charArray[0];
                sp2.spriteName = "VIP_BT_2" + charArray[1];
            }
        }
        else
        {
            sp0.spriteName = "VIP_BT_30";
            // A single digit is appended to the name, so 7 gives VIP_BT_27, and the third sprite
            // is hidden.
            sp1.spriteName = "VIP_BT_2" + lv;
            sp1.gameObject.SetActive(true);
            sp2.gameObject.SetActive(false);
        }
        UpdateWidth();
    }
}
