/*
 * Shows one guild activity as an icon button, binds its red-point hint and opens the activity's UI
 * panel on click. The button is disabled and the lock icon shown when GuildManager reports the
 * activity unavailable. UpdateContent must run before any click, because the click handler reads
 * the stored activity.
 */
using Config;
using NetProtocol;
using UnityEngine;
using UnityEngine.UI;

public class GuildActivityContentUnit : MonoBehaviour
{
    public UISprite icon;
    public UISprite lockIcon;
    public UIButton btn;
    private DataGuildActivity _data;

    public void UpdateContent(DataGuildActivity act)
    {
        _data = act; 
        _UpdateContent();
        _BindRedPoint();
    }

    
    private void _UpdateContent()
    {
        icon.spriteName = _data.icon;
        if (ManagerTemplate<GuildManager>.instance.IsGuildActivityAvailable(_data))
        {
            btn.isEnabled = true;
            lockIcon.gameObject.SetActive(false);
        }
        else
        {
            btn.isEnabled = false;
            lockIcon.gameObject.SetActive(true);
        }
    }

    private void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickSelf;
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickSelf;
    }

    private void _OnClickSelf(GameObject go)
    {
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Guild/GuildPanel";
        param.funEx = "3";
        // A non-empty subUrl sends the activity id as the subview string. Otherwise the url's own
        // parameters are sent.
        string subview = !string.IsNullOrEmpty(_data.subUrl)
                             ? _data.id.ToString()
                             : _data.url.urlParams;
        // Activity id 1 opens with false and no CloseParam. Every other id opens with true and the
        // GuildPanel param.
        ManagerTemplate<UIManager>.instance.ShowUIPanel(_data.url.url, _data.id != 1, subview, 0, _data.id != 1 ? param : null);
    }

    private void _BindRedPoint()
    {
        if (!string.IsNullOrEmpty(_data.redPointNode))
        {
            ManagerTemplate<RedPointManager>.instance.bindView(_data.redPointNode, btn.hint);
        }
    }
}
