/*
 * Shows one entry of a server list with NGUI widgets. SetContent stores a ServerInfo and fills the
 * district, name and status labels and the marker sprite according to the info's numeric status
 * codes. Color tags such as "[cae8ff]" wrap each label text and are closed with "[-]".
 * showServerStatus then chooses whether the status text or the marker sprite is visible. A click
 * on the button sends the stored ServerInfo in an ACCOUNTLOGIN_SELECT_SERVER notification.
 */
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

/// <summary>
/// <para>文件名：ServerUnit</para>
/// <para>文件描述：服务器单元脚本</para>
/// </summary>
public class ServerUnit : MonoBehaviour
{
    /// <summary>
    /// 推荐标记
    /// </summary>
    public UISprite TuiJian;

    /// <summary>
    /// 单元按钮
    /// </summary>
    public UIButton btnServerUnit;

    /// <summary>
    /// 服务器ID
    /// </summary>
    public UILabel txtServerID;

    /// <summary>
    /// 服务器名称
    /// </summary>
    public UILabel txtServerName;

    /// <summary>
    /// 服务器状态
    /// </summary>
    public UILabel txtServerStatus;

    /// <summary>
    /// 服务器信息
    /// </summary>
    private ServerInfo mServerInfo;

    /// <summary>
    /// 初始化函数
    /// </summary>
    private void Start()
    {
        Pool.GetComponent<UIEventListener>(btnServerUnit).onClick = OnClickbtnServerUnit;
    }

    /// <summary>
    /// 选择了服务器
    /// </summary>
    /// <param name="go">对象</param>
    private void OnClickbtnServerUnit(GameObject go)
    {
        // Clicks before SetContent has received a non-null info send nothing.
        if (mServerInfo != null)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("ACCOUNTLOGIN_SELECT_SERVER", mServerInfo);
        }
    }

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="info">内容</param>
    /// <param name="colorStr">颜色</param>
    public void SetContent(ServerInfo info, string colorStr = "")
    {
        // Passing the same reference again does nothing, so a changed ServerInfo object is not
        // redrawn unless another reference is set first.
        if (mServerInfo != info)
        {
            mServerInfo = info;
            if (string.IsNullOrEmpty(colorStr))
            {
                colorStr = "[cae8ff]";
            }

            if (mServerInfo != null)
            {
                // Status 2 shows "D_xin" and status 3 shows "D_hot". Statuses 0 and 4 disable the
                // button and switch the text to grey.
                switch (mServerInfo.status)
                {
                    case 2:
                        TuiJian.spriteName = "D_xin";
                        break;
                    case 0:
                    case 4:
                        btnServerUnit.isEnabled = false;
                        colorStr = "[C4C5C7]";
                        break;
                    case 3:
                        TuiJian.spriteName = "D_hot";
                        break;
                    default:
                        break;
                }

                try
                {
                    // Example: a district of "7" gives " 7 服". A district that is not numeric
                    // makes int.Parse throw, and the catch shows the localized COMMON_DISTRIBUTION
                    // text with the raw district instead.
                    txtServerID.text = getServerDistrict(int.Parse(mServerInfo.district), colorStr);     //服务器大区编号
                }
                catch (System.Exception)
                {
                    txtServerID.text = colorStr + OTManager.instance.GetOT("COMMON_DISTRIBUTION", mServerInfo.district) + "[-]";
                }

                if (txtServerName != null)
                {
                    // Status 5 shows the opening date (month and day) in place of the server name.
                    if (mServerInfo.status == 5)
                    {
                        txtServerName.text = colorStr + TimeManager.instance.GetDateMD(mServerInfo.open_time) + "[-]";
                    }
                    else
                    {
                        txtServerName.text = colorStr + mServerInfo.server_name + "[-]";    //服务器名称
                    }
                }
                showServerStatus();     //服务器状态
                // A special_status of 1 overrides the marker with "D_jian", except for status 2,
                // which keeps "D_xin".
                if (mServerInfo.special_status == 1 && mServerInfo.status != 2)     //推荐服务器
                {
                    TuiJian.spriteName = "D_jian";
                }
            }
        }
    }

    /// <summary>
    /// 显示服务器状态
    /// </summary>
    private void showServerStatus()
    {
        // Example: status 4 reads the localized text under the key "SERVER_STATUS_4".
        string statuKey = "SERVER_STATUS_" + mServerInfo.status;
        txtServerStatus.gameObject.SetActive(true);
        TuiJian.gameObject.SetActive(false);
        // Statuses 0, 4, 5 and 7 show the status text and hide the marker. Every other status
        // shows the marker sprite and hides the text.
        switch (mServerInfo.status)
        {
            case 0:
            case 4:
            case 5:      //即将开启
            case 7:     //审核服务器
                txtServerStatus.text = OTManager.instance.GetOT(statuKey);
                break;
            default:
                TuiJian.gameObject.SetActive(true);
                txtServerStatus.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 获取服务器区域
    /// </summary>
    /// <param name="district">区域</param>
    /// <param name="color">颜色</param>
    /// <returns>区域</returns>
    private string getServerDistrict(int district, string color)
    {
        string str = string.Empty;

        // The spacing depends on the digit count: 7 gives " 7 服", 42 gives "42 服" and 123 gives
        // "123服".
        if (district < 10)
        {
            str = color + " " + district + " 服[-]";
        }
        else
            if (district >= 10 && district < 100)
            {
                str = color + district + " 服[-]";           //服务器大区编号
            }
            else
            {
                str = color + district + "服[-]";
            }

        return str;
    }
}
