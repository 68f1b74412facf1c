/*
 * Fills one bonus row: a title and a value that always starts with "+", either as the raw number
 * or passed through OTManager.Format when a format is given.
 */
using PrireLin.Managers;
using UnityEngine;

public class GuildSkillProperties : MonoBehaviour
{
    public UILabel titleTxt;

    public UILabel valueTxt;

    public GuildSkillProperties()
    {
    }

    public void UpdateContent(string t, int v, string format = null)
    {
        this.titleTxt.text = t;
        if (string.IsNullOrEmpty(format))
        {
            // Without a format, v = 15 shows as "+15".
            this.valueTxt.text = "+" + v;
        }
        else
        {
            // v is passed as the only format argument, and "+" is put in front of the result.
            this.valueTxt.text = "+" + OTManager.instance.Format(format, new string[]
			{
				v.ToString()
			});
        }
    }
}
