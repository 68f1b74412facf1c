/*
 * Holds the notification names for the account login flow, and each string equals its constant's
 * name. AccountState sends ACCOUNTLOGIN_NEED_VERSION_UP with a VersionUpdateParam,
 * ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE with the greeting text, and ACCOUNTLOGIN_LOCAL_LOGIN with no
 * body. The names below the internal heading are meant for messages inside the login module.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AccountLoginNotes
{
    public const string ACCOUNTLOGIN_PLATFORM_NOTICE_DONE = "ACCOUNTLOGIN_PLATFORM_NOTICE_DONE"; //播放平台公告完成
    public const string ACCOUNTLOGIN_PLAY_TITLE_ANI = "ACCOUNTLOGIN_PLAY_TITLE_ANI"; //播放标题文字动画开始 

    public const string ACCOUNTLOGIN_SHOW_SERVER_LIST = "ACCOUNTLOGIN_SHOW_SERVER_LIST"; //显示服务器列表

    public const string ACCOUNTLOGIN_SHOW_LAST_SERVER = "ACCOUNTLOGIN_SHOW_LAST_SERVER"; //显示上次登录的服务器

    public const string ACCOUNTLOGIN_SELECT_SERVER = "ACCOUNTLOGIN_SELECT_SERVER";       //点击服务器列表

    public const string ACCOUNTLOGIN_JUMP_SERVER_LIST = "ACCOUNTLOGIN_JUMP_SERVER_LIST";//跳转到服务器列表
    public const string ACCOUNTLOGIN_NEED_VERSION_UP = "ACCOUNTLOGIN_NEED_VERSION_UP";//需要版本升级

    public const string ACCOUNTLOGIN_LOGIN_DONE = "ACCOUNTLOGIN_LOGIN_DONE"; //所有登录完成(包括帐号登录成功和子系统更新成功)

    public const string ACCOUNTLOGIN_LOCAL_LOGIN = "ACCOUNTLOGIN_LOCAL_LOGIN";//本地帐号登录


    //------------------------------------- 内部通讯 ------------------------------
    public const string SERVER_LIST_CHANGE_PAGE = "SERVER_LIST_CHANGE_PAGE"; // 服务器列表翻页
    public const string ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE = "ACCOUNTLOGIN_SHOW_PLATFORM_NOTICE";//打開平台公告
    public const string ACCOUNT_LOGIN_LOADING = "ACCOUNT_LOGIN_LOADING";//打开加载界面
    public const string SAVE_PLATFORM_NOTICE = "SAVE_PLATFORM_NOTICE";//平台公告Notice
    public const string SWITCH_ACCOUNT = "SWITCH_ACCOUNT";//切换账户
}
