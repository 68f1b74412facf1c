/*
 * Animates two competing sliders: the winner fills to 1 while the loser stops near a ratio.
 * SetTheSlide picks the sides and the loser's end value. OnEnable starts PlayTime, which needs
 * SetTheSlide to have run within its 0.5 s wait. Other methods open skill, mount and craft panels.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;

public class ExpLostBT : MonoBehaviour {
	public UISlider nMySlider;
	public UISprite nMySpr;
	public UISlider nRoleSlider;
	public UISprite nRoleSpr;
	
	private UISlider mWinSlider;
	private UISlider mLostSlider;
	private float nEndDp = 0.1f;
	
	public void SetTheSlide(float dp)
	{
		nMySlider.value = 0;
		nRoleSlider.value = 0;
		
		// Below 1, the role slider wins and my slider fills to dp. Otherwise sides swap and the
		// loser fills to 1/(dp+0.001); for dp 2 that is about 0.4998.
		if( dp < 1)
		{
			nMySpr.spriteName = "JY_BT_20";
			nRoleSpr.spriteName = "JY_BT_19";
			mWinSlider = nRoleSlider;
			mLostSlider = nMySlider;
			nEndDp = dp;
			
		}
		else
		{
			nMySpr.spriteName = "JY_BT_19";
			nRoleSpr.spriteName = "JY_BT_20";
			mWinSlider = nMySlider;
			mLostSlider = nRoleSlider;
			nEndDp = 1 / (dp + 0.001f);
		}
	}
	
	public void clickSkill()
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/SkillNew/SkillPanel_new", true);
    }

    public void clickMa()
    {
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(17))
        {
            Facade.Instance.SendNotification("NEW_MOUNT_SHOW_PANEL");
        }
    }

    public void clickQiangHua()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true);
    }
	#region UNITY FUNCTION
    void OnEnable()
    {
        StartCoroutine(PlayTime());
    }
    #endregion

    #region PRIVATE FUNCTION
    IEnumerator PlayTime()
    {
        //等待计时器动画播放完毕
        yield return new WaitForSeconds(0.5f);

        mWinSlider.value = 0;
        mLostSlider.value = 0;

        float totalTime = 0.02f;

        while (true)
        {
            if (mWinSlider.value >= 1)
            {
                break;
            }

            mWinSlider.value += totalTime;

            // The loser keeps adding 0.02 while at or below nEndDp, so it can pass it by one step:
            // 0.40 ends near 0.42.
            if (mLostSlider.value <= nEndDp)
            {
                mLostSlider.value += totalTime;
            }
            yield return 0;
        }

        yield return 0;
    }
    #endregion
}
