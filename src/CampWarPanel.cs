/*
 * Prompts the player to teleport to an activity that has just opened. _FunPanel picks the message
 * from funType and sets matching flags on the enter page. For "csb" it starts a 19-second
 * countdown that locks out other prompts and then sends the show notification. The panel closes
 * itself after 300 seconds, and closing from the background during the countdown sets a 300-second
 * escape cooldown.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PrireLin.Managers;

public class CampWarPanel : Panel
{
    public UIButton btnClose;
    public UILabel nLab;
    public CampEnterWarPage enterWarPage;
    public CampNpcRequestPage npcRequestPage;
    
    bool isWaitCSB = false;

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick = this.OnClickbtnClose;

        isWaitCSB = false;
        PanelBG panelScript = GetComponentInChildren<PanelBG>();
        if (panelScript != null)
        {
            panelScript.OnClose = OnClose;
        }

        // Invoke calls by method name, so the string must match TimeOutClosePanel.
        Invoke("TimeOutClosePanel", 300f);
    }

    void TimeOutClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }

    public override void _FunPanel(string funType)
    {
        // While the cross-server countdown runs, further prompts are ignored so the countdown is
        // not replaced.
        if (isWaitCSB)
        {
            return;
        }

        // Stops any earlier countdown before the button label is reset.
        StopAllCoroutines();

        string[] funTypeParts = funType.Split('#');
        enterWarPage.btnEnter.SetButtonLabel("传 送", true);
        // A funType containing '#' resets the button label and returns, leaving the message text
        // unchanged.
        if (funTypeParts.Length > 1)
        {
            return;
        }

        if (funType == "1")
        {
            nLab.text = "攻城战已经开启 ,是否立即前往？";
        }
        else if (funType == "wbo")
        {
            nLab.text = "世界boss已经开启 ,是否立即前往？";
        }
        else if (funType == "csb")
        {
            nLab.text = "跨服战已经开启，是否进入";//跨服战
            isWaitCSB = true;
            enterWarPage._isCrossServiceBattle = true;
            StartCoroutine(TimeDely());
        }
        else if (funType == "bosshome")
        {
            nLab.text = "BOSS之家已经开启 ,是否立即前往？";
            enterWarPage._isBossHome = true;
        }
        else if (funType == "manor")
        {
            nLab.text = "本公会在领地战胜出 ,是否立即前往领地收集宝箱？";
            enterWarPage._isManorTransfor = true;
        }
        else if(funType == "monsterAttack")
        {
            enterWarPage._isMonsterAtteck = true;
            nLab.text = "一大波BOSS级怪物出现在王城,\n打装备掉极品的好机会，还不快去！";
        }
        else if (funType == "chicken")
        {
            enterWarPage._isEatChincken = true;
            nLab.text = "吃鸡活动已经开启 ,是否立即前往？";
        }
    }

    /// <summary>
    /// time starts at 19 and is decremented after each check, so the label shows 18 down to 0, one
    /// second apart, about 19 seconds in all.
    /// </summary>
    IEnumerator TimeDely()
    {
        int time = 19;
        while (time-- > 0)
        {
            this.enterWarPage.btnEnter.SetButtonLabel("进入[00ff00](" + time.ToString() + "秒)[-]", true);
            yield return new WaitForSeconds(1.0f);
        }
        isWaitCSB = false;
        OnClickbtnClose(null);
    }

    public override void _RefreshPanel()
    {
        Facade.Instance.SendNotification("CAMPWAR_RESET_PANEL");
    }

    private void OnClickbtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("CAMPWAR_SHOW_PANEL");
    }

    /// <summary>
    /// Leaving during the cross-server countdown sets a 300-second escape cooldown before the panel
    /// closes.
    /// </summary>
    void OnClose()
    {
        if (isWaitCSB)
        {
            KuaFuCD.Instance().SetTaoPaoCD(300f);
        }
        ManagerTemplate<UIManager>.instance.CloseUIPanel(gameObject.GetComponent<Panel>(), true);
    }
}
