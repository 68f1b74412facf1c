using UnityEngine;

public class MaterialTipsPanel : Panel
{
	public int type;

   void Start()
    {
        // The root panel and the first child panel get fixed render queues starting at 3806 and
        // 3820, so the tips draw above other UI. GetComponentInChildren also searches this object,
        // so if the root itself has a UIPanel it gets 3820.
        UIPanel panel = GetComponent<UIPanel>();
        if (null != panel)
        {
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 3806;
        }

        panel = GetComponentInChildren<UIPanel>();
        if (null != panel)
        {
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 3820;
        }
    }
}
