/*
 * Dialog where the player picks how much gold to invest, in units of 100. The input holds a unit
 * count, the plus and minus buttons step it, and a currency display shows count times 100. A
 * half-second repeating poll, started in Awake, picks up typed changes, caps over-long input at
 * 99999 and refreshes the display. Confirm turns the count into gold, checks it against the
 * player's gold, hands it to NewActivityManager and closes the dialog.
 */
using UnityEngine;

public class InvestGoldDialogView : Panel
{
    /// <summary>
    /// Gold per input unit, and also the lowest amount Confirm will send.
    /// </summary>
    private const int MIN_GOLD_COUNT = 100;

    public UIInput inputValue;

    public UILabel inputLabel;

    public UIButton btnCancel;

    public UIButton btnConfirm;

    public UIButton btnAdd;

    public UIButton btnSub;

    public ClonePrefab currencyCP;

    public UITable table;

    private bool isInputChanged;

    /// <summary>
    /// Input text seen at the last poll, so UpdateValue rebuilds the display only when the text
    /// changes.
    /// </summary>
    private string lastUpdateGold;

    private CurrencyOption currency { get { return currencyCP.GetObject<CurrencyOption>(true); } }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnBtnCancel;
        Pool.GetComponent<UIEventListener>(btnConfirm).onClick = OnBtnConfirm;
        Pool.GetComponent<UIEventListener>(btnAdd).onClick = OnAdd;
        Pool.GetComponent<UIEventListener>(btnSub).onClick = OnSub;
        Pool.GetComponent<UIEventListener>(inputValue).onClick = OnInputClick;
        // Starts at one unit, matching the 100 gold passed to the display next.
        inputValue.value = "1";
        currency.Init(CurrencyParam.Create("gold" , MIN_GOLD_COUNT) , false , false, false);
        table.Reposition();
    }

    void OnInputClick(GameObject go)
    {
        // Selects all the text on click, so typing replaces the count.
        inputValue.selectionStart = 0;
        inputValue.selectionEnd = inputValue.value.Length;
    }

    void Awake()
    {
        InvokeRepeating("UpdateValue" , 0.5f , 0.5f);
    }

    private void UpdateValue()
    {
        if(string.IsNullOrEmpty(inputValue.value))
        {
            return;
        }
        if(lastUpdateGold == inputValue.value)
        {
            return;
        }
        // Input longer than five characters becomes 99999, so the parsed count times 100 (at most
        // 9,999,900) stays within int range.
        if (inputValue.value.Length > 5)
        {
            inputValue.value = "99999";
        }
        lastUpdateGold = inputValue.value;
        currency.Init(CurrencyParam.Create("gold", int.Parse(inputValue.value)*MIN_GOLD_COUNT), false, false, false);
        table.Reposition();
    }

    private void OnSub(GameObject go)
    {
        int index = 1;
        if(!int.TryParse(inputValue.value , out index))
        {
            TipsManager.ShowTip("格式非法");
            inputValue.value = "1";
            return;
        }

        // This button never takes the count below 1.
        if(index <= 1)
        {
            return;
        }

        index -= 1;
        inputValue.value = index.ToString();

        currency.Init(CurrencyParam.Create("gold", index*MIN_GOLD_COUNT), false, false, false);
        table.Reposition();
    }

    private void OnAdd(GameObject go)
    {
        int index = 1;
        if(!int.TryParse(inputValue.value , out index))
        {
            TipsManager.ShowTip("格式非法");
            inputValue.value = "1";
            return;
        }

        index += 1;
        inputValue.value = index.ToString();

        currency.Init(CurrencyParam.Create("gold", index * MIN_GOLD_COUNT), false, false, false);
        table.Reposition();
    }

    private void OnBtnConfirm(GameObject go)
    {
        if(inputValue.value.Length > 5)
        {
            inputValue.value = "99999";
        }
        int gold = 0;
        if(!int.TryParse(inputValue.value , out gold))
        {
            TipsManager.ShowTip("最小注入"+MIN_GOLD_COUNT+"钻石!");
            return;
        }

        // Converts units to gold: a count of 3 becomes 300.
        gold *= 100;

        // A count of 0 or less is raised to the 100 minimum.
        if(gold < MIN_GOLD_COUNT)
        {
            gold = MIN_GOLD_COUNT;
        }

        // Compares against the player's current gold before sending anything.
        if(gold > PlayerManager.me.gold)
        {
            TipsManager.ShowTip("钻石不足！");
            return;
        }

        ManagerTemplate<NewActivityManager>.instance.InvestGold(gold);
        OnBtnCancel(null);
    }

    private void OnBtnCancel(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.INVEST_GOLD_DIALOG);
    }
}
