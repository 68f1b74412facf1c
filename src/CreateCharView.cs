/*
 * Drives the character-creation screen. Picking a CreateCharItem sets the sex and career, swaps
 * the portrait, wing and background textures and the effect objects, asks the server for a random
 * name and replays the slide-in tweens. InitCreateChar picks a random starting item and marks its
 * toggle as the one that starts active. CreatChar checks the typed name and reports any failure
 * through txtOperHint for one second using the PlayFun coroutine. Otherwise it fires the
 * CreateRole state-machine event and stores an encoded copy of the name under the LASTCHAR
 * preference key. msex and mcareer are shared state: every selection writes them, and CreatChar,
 * RandomName and ShowCareerDes read them.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using System.Text;
using Config;

public class CreateCharView : MonoBehaviour
{
    public UIInput NameInput;

    public UISprite imgCareerZS;
    public UISprite imgCareerFS;
    public UISprite imgCareerSZ;

    public UILabel txtCharDes;
    public UILabel txtOperHint;

    public UITexture selectCareer;
    public UITexture selectCareerWing;
    public UITexture selectCareerBg;
    public UITexture selectCareerBottom;

    public GameObject fsEffect;
    public GameObject szEffect;
    public GameObject zsEffect;

    public TweenPosition tpos;
    public TweenAlpha tAlpha;
    public TweenPosition selectCareerTPos;
    public TweenPosition selectCareerDescTpos;

    public List<CreateCharItem> createCharItems;

    /// <summary>
    /// These defaults hold until a CreateCharItem is applied. _SelectRole overwrites both, and
    /// CreatChar and RandomName send whatever values they hold at the time of the call.
    /// </summary>
    byte msex = ConfigGroup.SEX_MAN;
    short mcareer = ConfigGroup.CAREER_WARRIOR;
    /// <summary>
    /// This PlayerPrefs key is the same string that PageCreateChar and PageSelectChar write to.
    /// </summary>
    string LASTCHAR = "LASTCHAR";
    float _delayTime = 0.3f;
    byte _curCamp;
    /// <summary>
    /// Index into createCharItems of the item that InitCreateChar picked at random.
    /// </summary>
    int _curCharItemIndex;
    public void CreatChar()
    {
        // Spaces are removed before any check, so the checks count only non-space characters, and
        // this stripped form is the name sent to the server.
        string CharName = NameInput.value.Replace(" ", string.Empty);
        // StripSymbols removes NGUI markup such as color tags. If the length changes, the name
        // contained such markup and is rejected; a name wrapped in a color tag, for example, gets
        // shorter after stripping and fails here.
        int strWidth = NGUIText.StripSymbols(CharName).Length;
        if (strWidth != CharName.Length)
        {
            txtOperHint.text = "名字中含有非法字符，请重新输入";
            // Stopping earlier coroutines first keeps a previous PlayFun from clearing this new
            // hint before its full second has passed.
            this.StopAllCoroutines();
            this.StartCoroutine(PlayFun());
            return;
        }
        // Length is counted in plain characters, not with getStringWidet's weighting, so two to
        // six characters pass in any script.
        if (strWidth < 2 || strWidth > 6)
        {
            txtOperHint.text = "名字长度不符合，请输入2-6个字符";
            this.StopAllCoroutines();
            this.StartCoroutine(PlayFun());
            return;
        }

        HttpUtil.MarkLoginProgress("CreatCharLogin", "");

        AccountCreateRoleReq data = new AccountCreateRoleReq();
        data.sex = msex;
        data.career = mcareer;
        data.user_name = CharName;

        //记录选择职业
        SettingManager.instance.loginSnapShot = new RoleSnapshot() { career = mcareer };

        //发送创建角色请求 
        StateMachine.Instance.Event("CreateRole", data);

        // The value stored is the raw input with spaces still in it, turned into digits by
        // getIntString, not the stripped name sent above.
        PlayerPrefs.SetString(LASTCHAR, getIntString(NameInput.value));

        HttpUtil.markFirstLogin("first_create_role", "");
    }

    /// <summary>
    /// Keeps the current hint visible for one second, then clears it, logging the text before and
    /// after.
    /// </summary>
    IEnumerator PlayFun()
    {
        JZLog.Log(txtOperHint.text);
        yield return new WaitForSeconds(1.0f);
        txtOperHint.text = string.Empty;
        JZLog.Log(txtOperHint.text);
    }

    /// <summary>
    /// Weighted width: each char above 255 counts 2 and every other char counts 1, so "ab" gives 2
    /// and two CJK characters give 4.
    /// </summary>
    public int getStringWidet(string abc)
    {
        char[] chars = abc.ToCharArray();
        int widet = 0;
        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] > 255)
            {
                widet += 2;
            }
            else
            {
                widet += 1;
            }
        }
        return widet;
    }

    /// <summary>
    /// Joins the decimal value of each byte of the name, in the platform default encoding, with no
    /// separator; in an ASCII-compatible encoding "AB" gives "6566".
    /// </summary>
    public string getIntString(string name)
    {
        string na = string.Empty;

        byte[] arr = Encoding.Default.GetBytes(name);

        foreach (int str in arr)
        {
            na += str.ToString();
        }

        return na;
    }

   /// <summary>
   /// Requests a random name for the current msex and registers OnGetRandomNameComp for the reply,
   /// which overwrites whatever is in NameInput.
   /// </summary>
   void RandomName()
    {
        RandomNameReq data = new RandomNameReq();
        data.sex = msex;
        ProtocolManager.instance.SendMessage(CommandCode.RANDOM_NAME_REQ, data);
        ProtocolManager.instance.AddProtocolListent(CommandCode.RANDOM_NAME_RESP, OnGetRandomNameComp);
    }

    void OnGetRandomNameComp(object[] args)
    {
        // The response message is read from the second element of the listener's argument array.
        RandomNameResp message = args[1] as RandomNameResp;
        NameInput.value = message.name;
    }

   /// <summary>
   /// Handles a click on a character item. It updates state, the name and the description, then
   /// resets each tween to its start so the slide-in animation plays again on every selection.
   /// </summary>
   public void SelectChar(CreateCharItem item)
    {
        _SelectRole(item);
        RandomName();
        ShowCareerDes();


        selectCareerTPos.ResetToBeginning();
        selectCareerTPos.PlayForward();

        // The background is put back at a fixed starting position before its tweens replay.
        selectCareerBg.gameObject.transform.localPosition = new Vector3(1038, 710, 0);
        tpos.ResetToBeginning();
        tpos.PlayForward();
        tAlpha.ResetToBeginning();
        tAlpha.PlayForward();

        selectCareerDescTpos.ResetToBeginning();
        selectCareerDescTpos.PlayForward();

    }

    /// <summary>
    /// Copies the sex from the item and maps its career enum to the protocol career code. It leaves
    /// exactly one of the three effect objects active and sets the textures and offsets for that
    /// career. An item whose career matches none of the three cases changes only msex.
    /// </summary>
    void _SelectRole(CreateCharItem item)
    {
        msex = (byte)item.sex;
        switch (item.career)
        {
            case CreateCharItem.Career.Warrior:
                mcareer = (short)Career.WARRIOR;
                zsEffect.gameObject.SetActive(true);
                fsEffect.gameObject.SetActive(false);
                szEffect.gameObject.SetActive(false);

                selectCareerWing.mainTexture = GetTexture("chib1");
                selectCareer.mainTexture = GetTexture("zs");
                selectCareerBg.mainTexture = GetTexture("zs2");
                selectCareer.gameObject.transform.localPosition = new Vector3(19, 22, 0);
                selectCareerWing.gameObject.transform.localPosition = new Vector3(6, 49, 0);//zs
                selectCareerBottom.gameObject.transform.localPosition = new Vector3(-6, -227, 0);
                break;

            case CreateCharItem.Career.Magician:
                mcareer = (short)Career.MAGICIAN;
                zsEffect.gameObject.SetActive(false);
                fsEffect.gameObject.SetActive(true);
                szEffect.gameObject.SetActive(false);

                selectCareerWing.mainTexture = GetTexture("chib3");
                selectCareer.mainTexture = GetTexture("fs");
                selectCareerBg.mainTexture = GetTexture("fs2");

                selectCareer.gameObject.transform.localPosition = new Vector3(-48, 10, 0);
                selectCareerWing.gameObject.transform.localPosition = new Vector3(-24, 60, 0);//fs
                selectCareerBottom.gameObject.transform.localPosition = new Vector3(-27, -255, 0);
                break;

            case CreateCharItem.Career.Taoist:
                mcareer = (short)Career.TAOIST;
                zsEffect.gameObject.SetActive(false);
                fsEffect.gameObject.SetActive(false);
                szEffect.gameObject.SetActive(true);
                selectCareerWing.mainTexture = GetTexture("chib2");
                 selectCareer.mainTexture = GetTexture("sz");
                 selectCareerBg.mainTexture = GetTexture("sz2");
                 selectCareer.gameObject.transform.localPosition = new Vector3(20, 10, 0);
                 selectCareerWing.gameObject.transform.localPosition = new Vector3(-46, 60, 0);//sz
                 selectCareerBottom.gameObject.transform.localPosition = new Vector3(-27, -255, 0);
                 break;
        }   	
	}

    /// <summary>
    /// Loads a texture by name from the UI/Texture/LoginNew folder through Pool; the as-cast gives
    /// null if the asset is not a Texture.
    /// </summary>
    Texture GetTexture(string name)
    {
        return Pool.GetPrefab("UI/Texture/LoginNew/" + name) as Texture;
    }

   /// <summary>
   /// Shows the description text and the single career icon that match mcareer, then plays that
   /// career's selection music. A career outside the three cases changes only the music call.
   /// </summary>
   public void ShowCareerDes()
    {
        short mcareer = this.mcareer;
        switch (mcareer)
        {
            case (short)Career.WARRIOR:
                txtCharDes.text = OTManager.instance.GetOT("CAREER_DES_100");
                imgCareerZS.gameObject.SetActive(true);
                imgCareerFS.gameObject.SetActive(false);
                imgCareerSZ.gameObject.SetActive(false);
                break;

            case (short)Career.MAGICIAN:
                txtCharDes.text = OTManager.instance.GetOT("CAREER_DES_200");
                imgCareerZS.gameObject.SetActive(false);
                imgCareerFS.gameObject.SetActive(true);
                imgCareerSZ.gameObject.SetActive(false);
                break;

            case (short)Career.TAOIST:
                txtCharDes.text = OTManager.instance.GetOT("CAREER_DES_300");
                imgCareerZS.gameObject.SetActive(false);
                imgCareerFS.gameObject.SetActive(false);
                imgCareerSZ.gameObject.SetActive(true);
                break;
        }
        MusicManager.instance.playSelectRoleMusic(mcareer);
    }

    /// <summary>
    /// Called when the screen opens. Random.Range with ints excludes the upper bound, so the index
    /// falls in 0..Count-1, and the list needs at least one item. Unlike SelectChar, no description
    /// or tweens are shown here.
    /// </summary>
    public void InitCreateChar()
    { 
        _curCharItemIndex = UnityEngine.Random.Range(0,createCharItems.Count);

         _SelectRole(createCharItems[_curCharItemIndex]);
        RandomName();
        // Records the chosen item's career on PlayerManager.
        ManagerTemplate<PlayerManager>.instance.tmpCreateCareer = createCharItems[_curCharItemIndex].career;
        for (int i = 0; i < createCharItems.Count;++i )
        {
            // Only the chosen item's UIToggle starts active, so it is the one shown as selected.
            createCharItems[i].gameObject.GetComponent<UIToggle>().startsActive = i == _curCharItemIndex ? true : false;
        }
    }

    private void OnEnable()
    {    
    }

    private void OnDisable()
    {   
        
    }

   
}
