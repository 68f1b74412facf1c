using UnityEngine;

public class MaterialTipsPanel : Panel
{
	public int type;

   void Start()
    {
        // The root panel and the first child panel get fixed render queues starting at 3806 and
        // 3820, so the tips draw above other UI. The root's own UIPanel is skipped when looking
        // for the child panel.
        UIPanel panel = GetComponent<UIPanel>();
        if (null != panel)
        {
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 3806;
        }

        panel = null;
        foreach (UIPanel child in GetComponentsInChildren<UIPanel>())
        {
            if (child.gameObject != gameObject) { panel = child; break; }
        }
        if (null != panel)
        {
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 3820;
        }
    }
}
