/*
 * Switches the manor tab between the apply list and the joined-manor view on each
 * GET_GUILD_MANOR_INFO_COMP event. It also lets the help page temporarily replace whichever view
 * is shown.
 */
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class GuildAreaView : MonoBehaviour
{
    public ApplyAreaView applyView;
    public JoinAreaFightView joinView;
    public GameObject helpObj;
    public UIButton BtnHelp;
    public UIButton BtnHelpClose;
    /// <summary>
    /// Holds the view hidden behind the help page until help closes.
    /// </summary>
    private GameObject lastActiveView;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnHelp).onClick = OnClickHelp;
        Pool.GetComponent<UIEventListener>(BtnHelpClose).onClick = OnClickHelp;
        EventManager.instance.AddEventListener(
            EventManager.instance,
            "GET_GUILD_MANOR_INFO_COMP",
            UpdateGuildManorInfoList,
            false,
            false);
    }

    void OnClickHelp(GameObject go)
    {
        if (!helpObj.activeInHierarchy)
        {
            // If both views are active, joinView is the one recorded.
            if (applyView.gameObject.activeInHierarchy)
            {
                lastActiveView = applyView.gameObject;
            }
            if (joinView.gameObject.activeInHierarchy)
            {
                lastActiveView = joinView.gameObject;
            }
        }
        helpObj.SetActive(!helpObj.activeInHierarchy);
        if (lastActiveView != null)
        {
            // Opening help hides the recorded view, and closing help shows it again. Once it is
            // shown again it is forgotten, so the next opening records afresh.
            lastActiveView.SetActive(!helpObj.activeInHierarchy);
        }
        if (lastActiveView != null && lastActiveView.activeInHierarchy)
        {
            lastActiveView = null;
        }
    }

    void UpdateGuildManorInfoList(params object[] args)
    {
        // args[0] must be a GuildManorInfoResp. A manor_id above 0 shows the joined view;
        // otherwise the list is built from manor_info.
        NetProtocol.GuildManorInfoResp resp = args[0] as NetProtocol.GuildManorInfoResp;
        if (resp.manor_id > 0)
        {
            applyView.gameObject.SetActive(false);
            joinView.gameObject.SetActive(true);
            joinView.SetData(resp);
        }
        else {
            applyView.gameObject.SetActive(true);
            applyView.SetData(resp.manor_info);
            joinView.gameObject.SetActive(false);
        }
    }
}
