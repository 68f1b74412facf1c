/*
 * Lets the player type a custom recharge amount, shows its gold value and submits it. The button
 * handlers and OnInputChange only edit the input text or raise isInputChanged. The
 * InputChangeCheck coroutine started in _Init does the validation later: it clamps the amount
 * between RechargeManager's minRmb and 99999, writes it back and shows ten gold per unit. Confirm
 * sends the amount times 100 to RechargeManager.RechargeRmb and closes the dialog through
 * UIManager.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class FreeRechargeDialog : Panel
{
    public UIInput inputValue;
    public UILabel inputLabel;
    public UIButton btnCancel;
    public UIButton btnConfirm;
    public UIButton btnAdd;
    public UIButton btnSub;
    public ClonePrefab currencyCP;
    public UITable table;
    /// <summary>
    /// Set by OnInputChange and cleared by InputChangeCheck once it has handled the change.
    /// </summary>
    private bool isInputChanged = false;
    /// <summary>
    /// Seconds InputChangeCheck waits before validating. It is 1 while the text is not a number or
    /// is below minRmb, which gives the player time to keep typing, and 0 otherwise.
    /// </summary>
    private float waitTime = 0;

    private CurrencyOption currency
    {
        get
        {
            return currencyCP.GetObject<CurrencyOption>(true);
        }
    }

    protected override void _Init()
    {
		Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnBtnCancel;
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick = OnBtnConfirm;
        Pool.GetComponent<UIEventListener>(btnAdd).onClick = OnAdd;
        Pool.GetComponent<UIEventListener>(btnSub).onClick = OnSub;
        Pool.GetComponent<UIEventListener>(inputValue).onClick = OnInputClick;
        // The coroutine runs for the dialog's lifetime, since its loop has no exit condition.
        StartCoroutine(InputChangeCheck());
        inputValue.value = ManagerTemplate<RechargeManager>.instance.minRmb.ToString();
    }

    /// <summary>
    /// 定时检测input内容改变事件
    /// </summary>
    IEnumerator InputChangeCheck()
    {
        yield return 0;
        while(true)
        {
            if(isInputChanged)
            {
                // Example: typing "5" with a minRmb of 10 waits one second, then rewrites the text
                // to "10" and shows 100 gold. Typing "25" shows 250 gold without the delay.
                yield return new WaitForSeconds(waitTime);
                isInputChanged = false;
                int rmb;
                CurrencyParam cp;
                // Text that is not an int is left as typed, but the gold display drops to 0.
                if(!int.TryParse(inputValue.value,out rmb))
                {
                    rmb = 0;
                    cp = CurrencyParam.Create("gold", rmb * 10);
                    cp.useMaskColor = true;
                    cp.maskColor = ColorConst.colorA;
                    currency.Init(cp, false, false);
                    table.Reposition();
                    continue;
                }
                
                if(rmb > 99999)
                {
                    rmb = 99999;
                }

                if(rmb < ManagerTemplate<RechargeManager>.instance.minRmb)
                {
                    rmb = (int)ManagerTemplate<RechargeManager>.instance.minRmb;
                }

                // Writing the value back makes the clamp visible; for example, 120000 becomes
                // "99999".
                inputValue.value = rmb.ToString();
                cp = CurrencyParam.Create("gold", rmb * 10);
                cp.useMaskColor = true;
                cp.maskColor = ColorConst.colorA;
                currency.Init(cp, false, false);
                table.Reposition();
            }
            else
            {
                // Yielding a plain value waits one frame before the flag is polled again.
                yield return 1;
            }
        }
    }

    void OnInputClick(GameObject go)
    {
        // Selecting the whole text on click lets new typing replace the amount instead of
        // appending to it.
        inputValue.selectionStart = 0;
        inputValue.selectionEnd = inputValue.value.Length;
    }

    public void OnInputChange()
    {
        isInputChanged = true;
        int rmb;
        if(!int.TryParse(inputValue.value,out rmb))
        {
            waitTime = 1;
            return;
        }

        if(rmb < ManagerTemplate<RechargeManager>.instance.minRmb)
        {
            waitTime = 1;
            return;
        }
        waitTime = 0f;
    }

    void OnSub(GameObject go)
    {
        int rmb;
        if(!int.TryParse(inputValue.value,out rmb))
        {
            TipsManager.ShowTip("格式非法");
            return;
        }

        // The button stops at minRmb, so it never lowers the amount below it.
        if(rmb <= ManagerTemplate<RechargeManager>.instance.minRmb)
        {
            return;
        }
        rmb--;
        inputValue.value = rmb.ToString();
    }

    void OnAdd(GameObject go)
    {
        int rmb;
        if (!int.TryParse(inputValue.value,out rmb))
        {
            TipsManager.ShowTip("格式非法");
            return;
        }

        // No upper bound is applied here; only InputChangeCheck caps the amount at 99999.
        rmb++;
        inputValue.value = rmb.ToString();
    }

    void OnBtnConfirm(GameObject go)
    {
        int rmb;
        if(!int.TryParse(inputValue.value,out rmb))
        {
            TipsManager.ShowTip("最小充值金额10元");
            return;
        }

        // Confirm reads the text directly, so an amount still waiting for InputChangeCheck is
        // raised to minRmb here as well.
        if(rmb < ManagerTemplate<RechargeManager>.instance.minRmb)
        {
            rmb = (int)ManagerTemplate<RechargeManager>.instance.minRmb;
        }

        // RechargeRmb takes the amount in hundredths, matching RechargeItem, which divides rmb by
        // 100 for display. Entering 30 sends 3000.
        ManagerTemplate<RechargeManager>.instance.RechargeRmb(rmb * 100);
        OnBtnCancel(null);
    }

    void OnBtnCancel(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Recharge/FreeRechargeDialog", true);
    }
}
