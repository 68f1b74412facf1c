/*
 * Writes an activity's name into both the activated and deactivated labels, so the menu shows it
 * in either toggle state.
 */
using Config;
using UnityEngine;

public class GuildActivityMenu : MonoBehaviour
{
    public UILabel activatedTxt;
    public UILabel deactivatedTxt;
    private DataGuildActivity _data;
    public DataGuildActivity data { get { return _data; } private set { _data = value; } }

    public void UpdateContent(DataGuildActivity data)
    {
        activatedTxt.text = data.name;
        deactivatedTxt.text = data.name;
    }
}
