/*
 * Opens a shared text tip panel with a title and scrolling content. The text is either given
 * directly or looked up by id in the function introduction config table. Clicking the mask closes
 * the panel.
 */
using PrireLin.Managers;
using System.Collections.Generic;
using UnityEngine;

class TextTip : Panel
{
    public class Scenario { public const int BLESS_RULE = 3; } // FunctionIntroduction id of the wish rules
    public UISprite BG;
    public UILabel titleLab;
    public UILabel contentLab;
    public GameObject mask;
    public UIScrollView scrollView;

    /// <summary>
    /// The table is fetched from ConfigDataManage on first use and cached in this static field.
    /// </summary>
    static Config.FunctionIndroductionTbl _tbl;
    public static List<Config.FunctionIntroduction> datas
    {
        get
        {
            if (null == _tbl)
            {
                _tbl = ConfigDataManage.getInstance().FunctionIndroductionTbl;

                if (_tbl == null)
                {
                    ErrorLogManager.instance.SendErrorLog("Erro:Lost DataWheelLucky");
                }
            }
            return _tbl.data;
        }
    }
    public static Config.FunctionIntroduction GetFunctionIntroductionData(int id)
    {
        // Returns null when no entry has the id.
        return datas.Find(e => e.id == id);
    }

    public void UpdateContent(string title, string content)
    {
        titleLab.text = title;
        contentLab.text = content;
    }
    public static TextTip show(int introductionId)
    {
        Config.FunctionIntroduction defaultValue = GetFunctionIntroductionData(introductionId);
        if (defaultValue != null)
        {
            return show(defaultValue.title, defaultValue.content);
        }
        // An unknown id opens nothing and returns null.
        return null;
    }
    public static TextTip show(string title, string content)
    {
        var t = UIManager.instance.ShowUIPanel("UI/Prefab/Common/TextTip", false, string.Empty, 0, null, 100, false);
        var tipPanel = t.GetComponent<TextTip>();
        tipPanel.UpdateContent(title, content);
        // The scroll view is reset so new content does not open at the previous scroll offset.
        tipPanel.scrollView.ResetPosition();
        return tipPanel;
    }

    protected override void _Start()
    {
        Pool.GetComponent<UIEventListener>(mask.transform).onClick += _RemoveTips;
    }

    void _RemoveTips(GameObject obj)
    {
        // Closes by prefab path, the same path that show opens.
        UIManager.instance.CloseUIPanel("UI/Prefab/Common/TextTip", true);
    }
}
