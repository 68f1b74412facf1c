/*
 * Labels one progress-bar marker: the first argument in bold with a W suffix, the second with a
 * percent sign.
 */
using UnityEngine;

public class ProgressItemView : MonoBehaviour 
{
    public UILabel txtProgress;

    public UILabel txtInfo;

    public void SetInfo(int progress , int value)
    {
        txtProgress.text = "[b]"+progress.ToString() + "W";

        txtInfo.text = value.ToString() + "%";
    }
}
