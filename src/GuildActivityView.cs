/*
 * Builds a tabbed guild activity panel. On awake it requests guild info, takes the available
 * activities and creates one toggle menu per activity. _views and _menuToggles are filled in menu
 * order, so one menu index addresses both, and each toggle's callback captures that index. Tab
 * views are created on first selection and moved rather than destroyed when deselected. _FunPanel
 * lets a caller select a tab by activity id.
 */
using System.Collections.Generic;
using System.Linq;
using Config;
using PureMVC.Patterns;
using UnityEngine;

public class GuildActivityView : Panel
{
    public PhalanxBox menusContainer; 
    public GameObject viewGo;
    private List<DataGuildActivity> _activities;
    //menu toggle
    private List<KeyValuePair<int, UIToggle>> _menuToggles = new List<KeyValuePair<int, UIToggle>>();

    //created view
    private List<GameObject> _views = new List<GameObject>();

    public override void _FunPanel(string funType)
    {
        base._FunPanel(funType);
        // funType must be a numeric activity id. A non-number makes int.Parse throw, and an id
        // with no menu leaves pair.Value null.
        int id = int.Parse(funType);
        var pair = _menuToggles.Find(e => e.Key == id);
        // Setting the toggle fires its onChange callback, which shows that activity's view.
        pair.Value.value = true;
        UpdateAllShine();
    }

    protected override void _Awake()
    {
        base._Awake();
        ManagerTemplate<GuildManager>.instance.GetGuildInfo();
        _UpdateContent();
    }

    private void _UpdateContent()
    {
        _activities = ManagerTemplate<GuildManager>.instance.GetRealAvailableGuildActivies();
        _UpdateMenus();
    }

    private void _UpdateMenus()
    {
        // Both lists are cleared first, so the indices appended below start at zero and match menu
        // positions.
        _ResetMenuDatas();
        menusContainer.Reset(_activities.Count, 1, _activities.Count);
        for (int i = 0; i < menusContainer.items.Count; i++)
        { 
            menusContainer.items[i].GetComponent<GuildActivityMenu>().UpdateContent(_activities[i]);
            // The null placeholder keeps _views aligned with the menu index until the view is
            // first created.
            _views.Add(null);
            _menuToggles.Add(new KeyValuePair<int, UIToggle>(_activities[i].id,
                                                             menusContainer.items[i].GetComponent<UIToggle>()));
            _BindRedPoint(menusContainer.items[i].GetComponent<UIButton>(), _activities[i]);
            EventDelegate.Add(menusContainer.items[i].GetComponent<UIToggle>().onChange,
                              _CreateMenuCallback(i, _activities[i]));
        }
    }

    private void _BindRedPoint(UIButton btn, DataGuildActivity act)
    {
        if (!string.IsNullOrEmpty(act.redPointNode))
        {
            ManagerTemplate<RedPointManager>.instance.bindView(act.redPointNode, btn.hint);
        }
    }

    private EventDelegate.Callback _CreateMenuCallback(int idx, DataGuildActivity act)
    {
        return () =>
               {
                   if (_menuToggles[idx].Value.value)
                   {
                       if (!string.IsNullOrEmpty(act.redPointNode))
                       {
                           ManagerTemplate<RedPointManager>.instance.DisableOnceState(act.redPointNode);
                       }
                       //show tab view
                       if (null == _views[idx])
                       {
                           // The view is created on first selection from act.subUrl under viewGo
                           // and cached for later selections.
                           _views[idx] = Pool.Get(act.subUrl, viewGo.transform);
                       }
                       if (_views[idx].transform.localPosition != Vector3.zero)
                       {
                           _views[idx].transform.localPosition = Vector3.zero;
                       }

                   }
                   else
                   {

                       if (null != _views[idx])
                       {
                           // Deselected views stay alive and are parked at 10000 on each axis
                           // instead of being disabled, so reselecting only moves them back to
                           // zero.
                           if (_views[idx].transform.localPosition == Vector3.zero)

                               _views[idx].transform.localPosition = new UnityEngine.Vector3(10000, 10000, 10000);
                       }
                   }
                   return;
                                                        };
    }

    void UpdateAllShine()
    {
        ManagerTemplate<GuildManager>.instance.UpdateShineFor_GuildBOSS();
        ManagerTemplate<GuildManager>.instance.UpdateShineFor_Nuggest();
    }

    private void _ResetMenuDatas()
    {
        _views.Clear();
        _menuToggles.Clear();
    }
}
