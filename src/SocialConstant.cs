/*
 * String keys for the five social page types, numbered one to five.
 */
using UnityEngine;

public class SocialConstant 
{
    public const string PAGE_TYPE_WISH = "Social1";
    public const string PAGE_TYPE_FRIEND = "Social2";
    public const string PAGE_TYPE_ENEMY = "Social3";
    public const string PAGE_TYPE_ADD_FRIEND = "Social4";
    public const string PAGE_TYPE_INVITE_REWARD = "Social5";
}
