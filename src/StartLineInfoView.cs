/*
 * A popup that replays a two-stage scale tween each time it is enabled, with the second TweenScale
 * starting when the first finishes, and that hides itself when the confirm button is clicked.
 */
using UnityEngine;

public class StartLineInfoView : MonoBehaviour
{
    public UIButton nConfirmBt;

	public UILabel nInfotext;
    

    void OnEnable()
    {
        StartTween();
    }

    void Start()
    {
     
        UIEventListener.Get(nConfirmBt).onClick = OnClosePanel;
        // The finish callback is added once here, so re-enabling the popup replays both stages
        // without adding a second callback.
        GetComponents<TweenScale>()[0].AddOnFinished(ScaleController);
    }

    void OnClosePanel(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void StartTween()
    {
        GetComponents<TweenScale>()[0].ResetToBeginning();
        GetComponents<TweenScale>()[0].Play();
    }

    public void ScaleController()
    {
        GetComponents<TweenScale>()[1].ResetToBeginning();
        GetComponents<TweenScale>()[1].Play();
    }
}
