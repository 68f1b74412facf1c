/*
 * Shows a version notice with update and close buttons. SetUpdateInfo stores the text and the
 * download data. The update button hands that data to the SDK notice's download view and then
 * destroys the panel.
 */
using UnityEngine;
using PrireLin.Managers;

public class VersionUpdatePanelView : MonoBehaviour
{
    public UILabel TxtVersionInfo;
    public UIButton BtnUpdate;
    public UIButton BtnClose;
    
    object[] UpdateData;
	// Use this for initialization
	void Start ()
	{
        Pool.GetComponent<UIEventListener>(BtnUpdate).onClick = OnClickUpdate;
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
	}

    private void OnClickClose(GameObject go)
    {
        Destroy(gameObject);
    }

    private void OnClickUpdate(GameObject go)
    {

        SDKGameNotice.Instance.ShowDownload(UpdateData);
        OnClickClose(null);        
    }

    public void SetUpdateInfo(string info,object[] data)
    {
        TxtVersionInfo.text = info;
        UpdateData = data;
    }
}
