/*
 * Drives an in-dungeon info panel that is shown only while the current map's scene id is 5010001.
 * SetSelf toggles the panel and starts or stops a once-per-second UpdateInfo refresh. Each refresh
 * rebuilds the label from DungeonsManager's timesResp and stateResp, showing the remaining entries
 * and a double-reward countdown. Enabling the panel reveals the quit button and hides the main
 * menu's sub-menu group, and disabling reverses both. The collapse button toggles slide, scale and
 * rotation tweens, and the quit button sends the leave notification through the PureMVC facade.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class GoldenMineInfo : MonoBehaviour
{
    public UILabel title;
    public UIButton btnQuitMap;
    public UIButton btn;
    public UILabel context;
    public TweenPosition tween;

    
    /// <summary>
    /// Records which way the last toggle played the tweens; false means they are at their start, so
    /// the next click plays them forward.
    /// </summary>
    bool IsHide=false;

    /// <summary>
    /// Color-tag prefix for every caption; each caption closes it with [-] before the value's own
    /// color tag.
    /// </summary>
    string lastTime = ColorConst.colorStringA;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btn).onClick = Tween;
        Pool.GetComponent<UIEventListener>(btnQuitMap).onClick = OnClickbtnQuitMap;
    }

    public void SetSelf()
    {
        if (MapSceneManager.instance.getCurMapInfo().sceneId == 5010001)
        {

            gameObject.SetActive(true);

            // The first refresh comes after one second, so the label keeps its previous text until
            // then.
            InvokeRepeating("UpdateInfo", 1f, 1f);

        }
        else
        {
            gameObject.SetActive(false);

            if (IsInvoking("UpdateInfo"))
            {
                CancelInvoke("UpdateInfo");
            }   
        }
    }

    void OnEnable()
    {
        if (MapSceneManager.instance.getCurMapInfo().sceneId == 5010001)
        {
            btnQuitMap.gameObject.SetActive(true);
        }
        


        UIManager.instance.MainMenuUI.subMenuGroup.gameObject.SetActive(false);
    }
    void OnDisable()
    {
        btnQuitMap.gameObject.SetActive(false);

        UIManager.instance.MainMenuUI.subMenuGroup.gameObject.SetActive(true);
    }

    void UpdateInfo()
    {
        SetContext();
    }

    void SetContext()
    {
        title.text =   MapSceneManager.instance.getCurMapInfo().sceneName;
        if (DungeonsManager.instance.timesResp != null)
        {
            // Remaining is max_times minus times; with max_times 3 and times 1 the line reads 2/3
            // in colorStringA, while 0 or below switches to colorString06.
            if (DungeonsManager.instance.timesResp.max_times - DungeonsManager.instance.timesResp.times > 0)
            {
                context.text = lastTime + "剩余次数：[-]" + ColorConst.colorStringA + (DungeonsManager.instance.timesResp.max_times - DungeonsManager.instance.timesResp.times).ToString() + "/" + DungeonsManager.instance.timesResp.max_times.ToString();
                context.text += "\n";
            }
            else
            {
                context.text = lastTime + "剩余次数：[-]" + ColorConst.colorString06 + (DungeonsManager.instance.timesResp.max_times - DungeonsManager.instance.timesResp.times).ToString() + "[20ff00]/" + DungeonsManager.instance.timesResp.max_times.ToString();
                context.text += "\n";
            }
        }
        else
        {
            context.text = lastTime + "剩余次数：[-]" + ColorConst.colorString06 + "次数获取失败";
            context.text += "\n";
        }


        if (DungeonsManager.instance.stateResp != null)
        {

            if (DungeonsManager.instance.stateResp.state == 0)
            {
                context.text += lastTime + "双倍时间：[-]" + ColorConst.colorStringA + "未开启\n";
            }
            else
            {
                // The countdown is stateResp.time minus the current server second, formatted by
                // TimeFormat_Full.
                string strTime = TimeManager.TimeFormat_Full(DungeonsManager.instance.stateResp.time - TimeManager.instance.CurServerTimeSec());
                context.text += lastTime + "双倍时间：[-]" + ColorConst.colorString06 + strTime + "\n";
            }
        }

        else 
        {
            context.text += lastTime + "双倍时间：[-]" + ColorConst.colorString06 + "时间查询失败\n";
        }



        context.text += lastTime + "每日22-24点开启双倍[-]";
    }


    void Tween(GameObject go)
    {

       
        // Each click flips IsHide and plays the panel tween and the button's scale and position
        // tweens in the same direction, with the button target's Y rotation set to 180 or back to
        // 0 to match.
        if (!IsHide)
        {
            IsHide = true;
            tween.PlayForward();
            btn.tweenTarget.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
            btn.GetComponent<TweenScale>().PlayForward();
            btn.GetComponent<TweenPosition>().PlayForward();
        }
        else
        {
            IsHide = false;
            tween.PlayReverse();
            btn.tweenTarget.transform.localEulerAngles = new Vector3(0, 0, 0);
            btn.GetComponent<TweenScale>().PlayReverse();
            btn.GetComponent<TweenPosition>().PlayReverse();

        }
    }

    void OnClickbtnQuitMap(GameObject go)
    {
        Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BOSSHOME_LEAVE");

    }
}
