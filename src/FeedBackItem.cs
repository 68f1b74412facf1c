/*
 * One row of the activity list: SetInfo stores the record and fills the time and description
 * labels, icon and highlight, and the goto button opens the record's panel with a CloseParam
 * naming the list panel.
 */
using UnityEngine;
using PrireLin.Managers;

public class FeedBackItem : MonoBehaviour {

    public UISprite nNameSp;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UIButton nGotoBt;
    public UISprite nShineSp;

    private FeedBackMyCfg _cfg;
	
    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGotoBt).onClick = ClickGotoBT;
    }

    void ClickGotoBT(GameObject go)
    { 
        CloseParam c = new CloseParam();
        c.name = "UI/Prefab/Activity/FeedBackComPanel";
        // Opens the panel path from the record given to the latest SetInfo.
        ManagerTemplate<UIManager>.instance.ShowUIPanel(_cfg.nUI_name, true, string.Empty, 0, c, 100, false);
    }

    public void SetInfo(FeedBackMyCfg cfg)
    {
        _cfg = cfg;
        nActTimetxt.text = "活动时间："+ cfg.nTime;
        nActDestxt.text ="活动介绍："+ cfg.nDes;
        ManagerTemplate<AniResManager>.instance.SetFunctionIcon(nNameSp, cfg.nAct_name);
        nShineSp.gameObject.SetActive(cfg.isShine);
    }
}
