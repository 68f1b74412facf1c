/*
 * A face-picker popup. Clicking any face button broadcasts SELECT_FACE and hides the popup. The
 * close button and the close area only hide it.
 */
using UnityEngine;
using PrireLin.Managers;

public class FaceView : MonoBehaviour
{
    public UIButton BtnClose;
    public UIButton BtnCloseArea;
    public UIButton[] BtnFaceList;

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
        Pool.GetComponent<UIEventListener>(BtnCloseArea).onClick = OnClickClose;
        foreach (UIButton t in BtnFaceList)
        {
            Pool.GetComponent<UIEventListener>(t).onClick = OnClickFace;
        }
    }

    private void OnClickFace(GameObject go)
    {
        // The button's GameObject name is the payload, so button names are what identify each face
        // to listeners.
        EventManager.instance.DispatchEvent(EventManager.instance, "SELECT_FACE", go.name);
        gameObject.SetActive(false);
    }

    private void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
