using UnityEngine;
using NetProtocol;

/// <summary>
/// 这是通告所有通知名的地方，其他地方引用时只要引用这里的常量即可
/// </summary>
public class Social_NewNotes
{
    //社交命令
    //************************请求服务器***********************
    //添加好友
    public const string SOCIAL_ADD_FRIEND = "_SOCIAL_ADD_FRIEND";
    //删除好友
    public const string SOCIAL_DEL_FRIEND = "_SOCIAL_DEL_FRIEND";
    //查询好友
    public const string SOCIAL_LOOKFOR_FRIEND = "_SOCIAL_LOOKFOR_FRIEND";
    //打开界面
    public const string SOCIAL_SHOW_PANEL = "_SOCIAL_SHOW_PANEL";
    //查询仇敌
    public const string SOCIAL_LOOK_ENEMY = "_SOCIAL_LOOK_ENEMY";
    //查询推荐好友
    public const string SOCIAL_RECOMMEND_FRIEND = "_SOCIAL_RECOMMEND_FRIEND";
    //筛选查询好友
    public const string SOCIAL_SELECT_FRIEND_LIST = "_SOCIAL_SELECT_FRIEND_LIST";
    //祝福
    public const string SOCIAL_BLESSING = "_SOCIAL_BLESSING";
    //查询邀请好友奖励
    public const string SOCIAL_SERVER_REWARD_LIST = "_SOCIAL_SERVER_REWARD_LIST";
    //领取邀请好友奖励
    public const string SOCIAL_TAKE_INVITE_ITEM = "_SOCIAL_TAKE_INVITE_ITEM";
    //获取邀请码
    public const string SOCIAL_GET_INVITE_CODE = "_SOCIAL_GET_INVITE_CODE";
    //获取邀请码刷新通知
    public const string SOCIAL_INVITE_CODE_UPDATE = "_SOCIAL_INVITE_CODE_UPDATE";
    //提交被邀请码
    public const string SOCIAL_SUBMIT_INVITE_CODE = "_SOCIAL_SUBMIT_INVITE_CODE";
    //查询被邀请人
    public const string SOCIAL_GET_INVITE_FRIEND_LIST = "_SOCIAL_GET_INVITE_FRIEND_LIST";
    //被邀请人信息刷新通知
    public const string SOCIAL_INVITE_FRIEND_LIST_UPDATE = "_SOCIAL_INVITE_FRIEND_LIST_UPDATE";
}
