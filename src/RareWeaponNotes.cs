/*
 * Holds the string keys that RareWeaponCommand compares with a notification's Type; each value
 * equals its constant's name.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class RareWeaponNotes
{
    public const string RARE_WEAPON_INFO_REQ = "RARE_WEAPON_INFO_REQ";//神兵瑞兽详情请求
    public const string RARE_WEAPON_PRATICE_REQ = "RARE_WEAPON_PRATICE_REQ";//神兵瑞兽熔炼请求
    public const string RARE_WEAPON_ACTIVE_REQ = "RARE_WEAPON_ACTIVE_REQ";//神兵瑞兽激活请求
    /// <summary>
    /// This key and RARE_WEAPON_REFRESH_CLICK_ITEM have no case in RareWeaponCommand's switch, so
    /// that command ignores them.
    /// </summary>
    public const string RARE_WEAPON_GOTO_REFRESH = "RARE_WEAPON_GOTO_REFRESH";//去洗练，数据传递
    public const string RARE_WEAPON_REFRESH_INFO_REQ = "RARE_WEAPON_REFRESH_INFO_REQ";//神兵瑞兽洗练界面请求
    public const string RARE_WEAPON_REFRESH_CLICK_ITEM = "RARE_WEAPON_REFRESH_CLICK_ITEM";//神兵瑞兽洗练界面Item点击
    public const string RARE_WEAPON_REFRESH_REQ = "RARE_WEAPON_REFRESH_REQ";//神兵瑞兽洗练请求
    public const string RARE_WEAPON_REFRESH_KEEP_REQ = "RARE_WEAPON_REFRESH_KEEP_REQ";//神兵瑞兽保留属性请求
    public const string RARE_WEAR_INFO_REQ = "RARE_WEAR_INFO_REQ";//神兵瑞兽面板属性请求

}
