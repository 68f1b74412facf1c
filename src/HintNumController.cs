/*
 * Counts pending hints: ShowHint adds one and shows the object with the count, and HideHint
 * subtracts one (never below zero) and hides the object at zero.
 */
using UnityEngine;


using PureMVC.Interfaces;

using PureMVC.Patterns;




public class HintNumController : MonoBehaviour {

    public UILabel txtHintNum;
    private int hintnum = 0;

    public void ShowHint()
    {
        hintnum += 1;
        this.gameObject.SetActive(true);
        txtHintNum.text = hintnum.ToString();
    }

    public void HideHint()
    {
        if (hintnum > 0)
        {
            hintnum -= 1;
        }
        if (hintnum <= 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            txtHintNum.text = hintnum.ToString();
        }
    }
}
