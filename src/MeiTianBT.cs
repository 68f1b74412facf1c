using UnityEngine;

/// <summary>
/// One day cell of the sign-in calendar (RewardPanel): the day number and a tick when signed.
/// </summary>
public class MeiTianBT : MonoBehaviour
{
    public UIWidget widget;
    public UILabel nDay;
    public GameObject nGou;

    public void clear()
    {
        if (nDay != null)
        {
            nDay.text = string.Empty;
        }
        if (nGou != null)
        {
            nGou.SetActive(false);
        }
    }

    public void setGou(bool isSigned, int day)
    {
        if (nDay != null)
        {
            nDay.text = day.ToString();
        }
        if (nGou != null)
        {
            nGou.SetActive(isSigned);
        }
    }
}
