using UnityEngine;

/// <summary>
/// Fits the UI, laid out for a 1280x720 screen, to the device screen: AdaptiveUI shrinks the
/// scene's UI layer on screens narrower than 16:9 so the full width stays visible; AdaptiveSprite
/// stretches a full-screen widget over the whole screen.
/// </summary>
public class AspectUtility
{
    public const float DesignWidth = 1280f;
    public const float DesignHeight = 720f;

    public static float screenAspect
    {
        get { return Screen.height > 0 ? (float)Screen.width / Screen.height : DesignWidth / DesignHeight; }
    }

    public static void AdaptiveUI()
    {
        Scene scene = Scene.Instance;
        if (scene == null || scene.uiLayer == null)
        {
            return;
        }
        float scale = Mathf.Min(1f, screenAspect / (DesignWidth / DesignHeight));
        scene.uiLayer.localScale = new Vector3(scale, scale, 1f);
    }

    public static void AdaptiveSprite(UIWidget widget)
    {
        if (widget == null)
        {
            return;
        }
        widget.height = (int)DesignHeight;
        widget.width = Mathf.CeilToInt(DesignHeight * Mathf.Max(screenAspect, DesignWidth / DesignHeight));
    }
}
