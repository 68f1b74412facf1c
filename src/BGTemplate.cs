/*
 * Builds a panel background at runtime. On Awake it adds a ClonePrefab to its own GameObject and
 * sets the view type from panelType. It then asks that ClonePrefab for a PanelBG and initialises
 * it with the title, the parent transform and the size fields. SetTitle re-runs that
 * initialisation. ReCreate destroys the generated objects and runs Awake again while carrying the
 * close callback across. OnClose and SetBtActive forward to the PanelBG and do nothing until it
 * exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGTemplate : MonoBehaviour {

    public System.Action OnClose { get { if (panelBG != null) return panelBG.OnClose; return null; } set { if (panelBG != null) panelBG.OnClose = value;  } }
   
    public void SetBtActive(bool f) {
        if (panelBG)
        {
            panelBG.SetBtActive(f);
        }
    }

    public int width = 1230;//窗体宽
    public int height = 674;//窗体高
    public bool btActive = true;//窗体显示或者隐藏

    public enum PanelType {
        Panel, Dialog,Panel2
    }

    public PanelType panelType = PanelType.Panel;
    public string titleText;
    public int depth = 0;

    PanelType lastPanelType;
    string lastTitleText;

    bool skipFirst = true;

    static List<Tuple<int, int, int>> paramsList = new List<Tuple<int, int, int>>(
        new Tuple<int,int,int>[]
        {Tuple<int,int,int>.Create(1280, 720, 10),
            Tuple<int,int,int>.Create(600, 400, 20),
            Tuple<int,int,int>.Create(600, 720, 10)});

    Transform parent;
    PanelBG panelBG;

    /// <summary>
    /// Caches the parent transform on first success; when the object has no parent it logs and
    /// returns false, which stops Awake before any ClonePrefab is added.
    /// </summary>
    bool InitParent()
    {
        if (parent != null)
            return true;

        parent = this.gameObject.transform.parent;
        if (parent != null)
            return true;

        JZLog.LogError("can't find Panel");
        return false;
    }

	[ContextMenu ("Execute")]
	void Awake () {
        lastPanelType = panelType;

        if (!InitParent())
            return;
        InitPanel (this.gameObject);
    }

    private void InitPanel(GameObject gameObject)
    {
        // An existing ClonePrefab means the background was already built; ReCreate calls Clear
        // first, which removes it, so a rebuild passes this check.
        if (this.gameObject.GetComponent<ClonePrefab>())
        {
            JZLog.LogError("heighLevle:     BGTemp    InitPanel    Error!!!!!!!!!!!!!!!!!!        ClonePrefab  init  exist!!         :" + this.gameObject.transform.parent.gameObject.name);
            return;
        }
        ClonePrefab cb = Pool.GetComponent<ClonePrefab>(gameObject);        
        // With nStartInit false, ClonePrefab.Start creates nothing; the view is created by the
        // GetObject call below through nType, because false skips the by-type attempt.
        cb.nStartInit = false;
        cb.nType = GetObjectType();
        panelBG = cb.GetObject<PanelBG> (false);

        if (null != panelBG)
        {
            panelBG.OnClose = OnClose;
            RefreshPanelBG();
        }
        else
        {
            JZLog.LogError("BGTemplate.InitPanel : ClonePrefab物体上找不到PanelBG组件");
        }
    }

    UIManager.ObjectType GetObjectType()
    {
        UIManager.ObjectType type = UIManager.ObjectType.OT_DIALOG;
        switch (panelType)
        {
            case PanelType.Panel:
                type = UIManager.ObjectType.OT_PANEL;
                break;
            case PanelType.Dialog:
                type = UIManager.ObjectType.OT_DIALOG;
                break;
            case PanelType.Panel2:
                type = UIManager.ObjectType.OT_PANEL2;
                break;
            default:
                break;
        }
        return type;
    }

    /// <summary>
    /// Only Dialog and Panel2 backgrounds pass true to PanelBG.Init for box collider adjustment.
    /// </summary>
    bool isAdjustBoxCollider()
    {
        return panelType != PanelType.Panel;
    }

    void RefreshPanelBG()
    {
        if (panelBG == null)
            return;

        panelBG.Init(titleText, parent, width, height, isAdjustBoxCollider());
        panelBG.SetBtActive(btActive);
    }

    public void SetTitle(string title)
    {
        titleText = title;
        if (panelBG == null)
            return;
        RefreshPanelBG();
    }

    void Draw () {

    }

    void ResetDraw()
    {

    }

    public void ReCreate()
    {
        // Saved before Clear because destroying the PanelBG takes its callback with it; it is
        // reassigned once Awake has built the new one.
        System.Action onClose = OnClose;
        Clear();
        Awake();
        OnClose = onClose;
    }

	[ContextMenu ("Clear")]
	void Clear () {
        PanelBG newPanelBG = GetComponentInChildren<PanelBG>();
        ClonePrefab cb = GetComponent<ClonePrefab>();
        if (newPanelBG != null)
        {
            DestroyImmediate(newPanelBG.gameObject);
        }
        if (cb != null)
        {
            DestroyImmediate(cb);
        }
    }
}
