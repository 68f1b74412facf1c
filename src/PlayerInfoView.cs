/*
 * Holds the HP bar background and foreground sprites and the nickname label.
 */
using UnityEngine;

public class PlayerInfoView : MonoBehaviour
{
    public UISprite HPBarBgSp;
    public UISprite HPBarFgSp;
    public UILabel  txtNickName;  //名字和等级
}
