/*
 * Hosts the login pages and wires up their back buttons. The server-select back button fades to
 * the account login module. The character-select back button returns to the selection page when
 * any slot holds a role; otherwise it acts like the server back button. InitLoginView forwards to
 * the create view, and OnEnterComp shows the localized hint for a login-enter result code.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class LoginView : MonoBehaviour 
{
    public PageSelectChar pageSelectChar_new;
    public CreateCharView createCharView;
    public UILabel txtOperHint; 

	/** 创角页面 */
	public GameObject pageCreateChar;
	/** 登入二次确认页面 */
	public GameObject pageSelectChar;

    public UIButton btnBackSelectServer;
    public UIButton btnBackSelectChar;

    public FadeInFadeOut fadeInOut;

    /// <summary>
    /// Drops the page and button references and clears the music; createCharView and fadeInOut are
    /// kept.
    /// </summary>
    public void Clear()
    {
        pageSelectChar_new = null;   
         txtOperHint = null;  
        pageCreateChar = null;  
        pageSelectChar = null;   
         btnBackSelectServer = null;  
         btnBackSelectChar = null;   
        
        MusicManager.instance.ClearMusic();
    }

    void Start()
    {   
         AspectUtility.AdaptiveUI();

         Pool.GetComponent<UIEventListener>(btnBackSelectServer.gameObject).onClick = OnClickbtnBackSelectServer;
         Pool.GetComponent<UIEventListener>(btnBackSelectChar.gameObject).onClick = OnClickbtnSelectChar;
    }

    void OnClickbtnBackSelectServer(GameObject go)
    {
        AutoFade.FadeInFadeOut(() => { ModuleManager.instance.GotoModule(typeof(AccountLoginModule)); });
    }

    void OnClickbtnSelectChar(GameObject go)
    {
        // A role exists if any slot holds role data. With none there is no selection page to
        // return to, so the click goes back to server selection.
        var isHaveRole = false;
        foreach (var unit in this.pageSelectChar_new.CharUnitList)
        {
            if (unit.roledata != null)
            {
                isHaveRole = true; break;
            }
        }

        if (isHaveRole)
        {
            AutoFade.FadeInFadeOut(() =>
            {
                txtOperHint.text = string.Empty;
                this.pageCreateChar.SetActive(false);
                this.pageSelectChar.SetActive(true);
                // A zero-delay Invoke runs ReSelectChar later, outside this fade callback, once
                // the pages have been switched.
                this.Invoke("ReSelectChar", 0);
            });
        }
        else
        {
            OnClickbtnBackSelectServer(null);
        }
    }

	void ReSelectChar()
	{
        pageSelectChar_new.ReSelectChar();
	}
    public void InitLoginView()
    {   
        createCharView.InitCreateChar();
    }
	public void OnEnterComp(short enterCode)
	{
		// The hint key is built from the code; code 101, for example, looks up
		// LOGIN_OPER_HINT_101.
		string text = "LOGIN_OPER_HINT_" + enterCode;
        if (this.txtOperHint != null)
        {
            this.txtOperHint.gameObject.SetActive(true);        	
            this.txtOperHint.text = string.Empty;
				this.txtOperHint.text = OTManager.instance.GetOT(text);
        }
		// For every code except 101, 102 and 103, the loading screen is told to end.
		if (enterCode != 101 && enterCode != 102 && enterCode != 103)
        {
            Facade.Instance.SendNotification("LOADING_END_LOAD", false);
        }
        StopAllCoroutines();
	}
}
