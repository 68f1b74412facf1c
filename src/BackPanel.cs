/*
 * Shows an exit prompt on demand. On the Map scene during login days 1 to 29 it opens the
 * daily-login-gift close panel instead; otherwise it moves nShowClosePlane onto the scene's UI
 * layer and shows it. OnCanceEx puts the plane back and hides it, and OnCloseEx exits through
 * SDKManager.
 */
using System;
using UnityEngine;

public class BackPanel:MonoBehaviour
{
    public GameObject nShowClosePlane;

    public static BackPanel _instance;

    void Start()
    {
        // The first instance to start keeps the static reference; later ones leave it unchanged.
        if (_instance == null)
        {
            _instance = this;
        }
    }
    public void OpenCloseGamePanel()
    {
        try
        {
            int day = ManagerTemplate<DailyLoginGiftManager>.instance.getCurrentLoginDay;
            if (Application.loadedLevelName == "Map" &&
                day >= 1 &&
                day < 30)
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyLoginGift/CloseGamePanel", true, String.Empty, 0, null, 100, false);
            }
            else
            {
                if (Scene.Instance.uiLayer != null)
                {
                    nShowClosePlane.transform.parent = Scene.Instance.uiLayer.transform;
                    Vector3 vec = Scene.Instance.uiLayer.gameObject.transform.position;
                    // Places the plane 0.01 lower in z than the UI layer's own position.
                    vec.z -= 0.01f;
                    nShowClosePlane.transform.position = vec;
                }
                nShowClosePlane.SetActive(true);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("OpenCloseGamePanel error " + e.ToString());
        }
    }
    public void ShowPanel(bool show)
    {
        OpenCloseGamePanel();
    }
    public void OnCloseEx()
    {
        ManagerTemplate<SDKManager>.instance.Exit();
    }
    public void OnCanceEx()
    {
        nShowClosePlane.transform.parent = gameObject.transform;
        nShowClosePlane.SetActive(false);
    }
}
