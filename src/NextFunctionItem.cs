/*
 * Fills one item with a function icon loaded through AniResManager and a description text.
 */
using UnityEngine;

public class NextFunctionItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel desc;
    public void setInfo(string spriteName, string descStr)
    {
        ManagerTemplate<AniResManager>.instance.SetFunctionIcon(icon, spriteName);
        desc.text = descStr;
    }
}
