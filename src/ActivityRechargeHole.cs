/*
 * Shows one threshold marker's value, with the full sprite visible only when isFull is true.
 */
using UnityEngine;

public class ActivityRechargeHole : MonoBehaviour 
{
    public UISprite full;
    public UISprite empty;
    public UILabel valueTxt;

    public void Init( int value,bool isFull)
    {
        full.gameObject.SetActive(isFull);
        valueTxt.text = value.ToString();
    }
}
