/*
 * Hosts the insurance and buy-back tabs. Each toggle's change shows or hides its ClonePrefab, and
 * _FunPanel selects a tab from the text "1" or "2". Gold is shown on enable and refreshed on each
 * attribute-change message while the view is enabled.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;


public class InsureanceView : UIViewBase
{
    public UILabel textGold;

    public UIToggle nInsureToggle;
    public UIToggle nBuyBackToggle;

    public ClonePrefab nInsureObj;
    public ClonePrefab nBuyBackObj;

    void Start()
    {
        EventDelegate.Add(nInsureToggle.onChange, OnClickInsureToggle);
        EventDelegate.Add(nBuyBackToggle.onChange, OnClickBuyBackToggle);
	}

    void OnEnable()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, UpdateMoney);
        UpdateMoney();
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, UpdateMoney);
    }
    public void UpdateMoney(params object[] args)
    {
        textGold.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.gold, "f2");
    }

    void OnClickInsureToggle()
    {
        if (nInsureToggle.value)
        {
            nInsureObj.SetActive(true);
        }
        else
        {
            nInsureObj.SetActive(false);
        }
        
    }


    void OnClickBuyBackToggle()
    {
        if (nBuyBackToggle.value)
        {
            
            nBuyBackObj.SetActive(true);
        }
        else
        {
            nBuyBackObj.SetActive(false);
        }
    }

    public void _FunPanel(string funType)
    {
        // int.Parse throws on non-numeric text; values other than 1 and 2 leave both toggles as
        // they are.
        int iType = int.Parse(funType);
        if (iType == 1)
        {
            nInsureToggle.value = true;
        }
        else if(iType == 2)
        {
            nBuyBackToggle.value = true;
        }
    }
}
