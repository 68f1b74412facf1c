/*
 * Fills one ranking row with position, VIP level, name and kill count, or with a placeholder for
 * an empty position.
 */
using UnityEngine;

public class CampWarRoleBT : MonoBehaviour
{
    public UILabel nNum;
    public UILabel nVip;
    public UILabel nName;
    public UILabel nKillNum;
    public UILabel nPeLab;
    public GameObject nPE;

    //清理或者设置为空线
    public void clearInfoEx(int num, int type = 0)
    {
        nPE.SetActive(false);
        SetNum(num, type);
        nPeLab.text = "虚位以待";
    }
    /// <summary>
    /// type 0 shows the bare number; any other type shows ranking text, so 3 becomes "第3名".
    /// </summary>
    void SetNum(int num, int type)
    {
        if (type == 0)
        {
            nNum.text = num.ToString();
        }
        else
        {
            nNum.text = "第" + num.ToString() + "名";
        }
    }

    public void setInfo(int num, int vip, string name, int killNum, int type = 0, long playerid = 0)
    {
        SetNum(num, type);
        nPeLab.text = string.Empty;
        nPE.SetActive(true);
        // VIP 0 hides the VIP label entirely.
        if (vip == 0)
        {
            nVip.gameObject.SetActive(false);
        }
        else
        {
            nVip.gameObject.SetActive(true);
            nVip.text = vip.ToString();
        }
        // A positive playerid turns the name into a clickable underlined green link tagged
        // "player_" plus the id; otherwise plain text is shown.
        if (playerid > 0)
        {
            nName.text = "[url=player_" + playerid + "][u][00ff00]" + name + "[-][/u][/url]";
        }
        else
        {
            nName.text = name;
        }
        nKillNum.text = "斩杀" + killNum.ToString();
    }

}
