/*
 * Server button that shows a server's name and stores the server. setInfo can switch its toggle on
 * but never switches it off.
 */
using UnityEngine;

public class ServerBT : MonoBehaviour
{
    public UIToggle nToggle;
    public UILabel lab;
    private NetProtocol.ServerInfo nServerInfo = null;
    public AccountLoginView parent = null;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setInfo(NetProtocol.ServerInfo info, bool isSelect = false)
    {
        lab.text = info.server_name;
        nServerInfo = info;

        if (isSelect)
        {
            nToggle.value = true;
        }
    }

    void OnClick()
    {
    }
}
