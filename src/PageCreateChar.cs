/*
 * Character-creation page that keeps a separate career choice for each sex. mcareer_male and
 * mcareer_female hold the last career picked for each sex, and msex decides which one is shown and
 * sent. A unit is picked by click through SelectNewChar, or by a swipe that steps a wrapping index
 * through the current sex's unit list and calls that unit's SwipeSelectChar. CreatChar checks the
 * name by weighted width, sends CreateRole with the current sex's career and stores an encoded
 * name under LASTCHAR. Names come from a server random-name request.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;
using NetProtocol;
using Config;
using System.Collections.Generic;
using System.Text;

public class PageCreateChar : MonoBehaviour
{
	public GameObject SexSelectView;
    public UIInput NameInput;
    public UILabel txtOperHint;

    public UIButton btnMale;
    public UIButton btnFemale;
    public UILabel txtCharCareer;
    public UILabel txtCharDes;

    private NamesDataTbl tblc;

    public List<CreateCharUnit> CreateCharUnitList_Man = new List<CreateCharUnit>();

    public List<CreateCharUnit> CreateCharUnitList_Woman = new List<CreateCharUnit>();

    List<string> firstnamelist = new List<string>();
    List<string> lastnameWomanList = new List<string>();
    List<string> lastnameManList = new List<string>();

    /// <summary>
    /// UpdateTempIndex sets these to 0, 1 or 2 for warrior, magician or taoist, so each unit list
    /// is expected in that order.
    /// </summary>
    int tempIndex_man;

    int tempIndex_woman;

    byte msex = ConfigGroup.SEX_MAN;
    /// <summary>
    /// Career of the latest SelectNewChar for either sex; display and creation read the per-sex
    /// fields below instead.
    /// </summary>
    short mcareer = ConfigGroup.CAREER_WARRIOR;
    private short mcareer_male = ConfigGroup.CAREER_WARRIOR;
   
    private short mcareer_female = ConfigGroup.CAREER_WARRIOR;
    string LASTCHAR = "LASTCHAR";
    /// <summary>
    /// Steps forward with wrap-around: with three units, index 2 goes to 0.
    /// </summary>
    private int nextCharIndex_man
    {
        get
        {
            int tempIndex = tempIndex_man + 1;
            int count = this.CreateCharUnitList_Man.Count;
            if (tempIndex >= count)
            {
                tempIndex = 0;
            }
            return tempIndex;
        }
    }

    /// <summary>
    /// Steps back with wrap-around: index 0 goes to Count-1, which is 2 with three units.
    /// </summary>
    private int lastCharIndex_man
    {
        get
        {
            int tempIndex = tempIndex_man - 1;
            if (tempIndex < 0)
            {
                tempIndex = this.CreateCharUnitList_Man.Count - 1;
            }
            return tempIndex;
        }
    }

    private int nextCharIndex_woman
    {
        get
        {
            int tempIndex = tempIndex_woman + 1;
            int count = this.CreateCharUnitList_Woman.Count;
            if (tempIndex >= count)
            {
                tempIndex = 0;
            }
            return tempIndex;
        }
    }

    private int lastCharIndex_woman
    {
        get
        {
            int tempIndex = tempIndex_woman - 1;
            if (tempIndex < 0)
            {
                tempIndex = this.CreateCharUnitList_Woman.Count - 1;
            }
            return tempIndex;
        }
    }

    void Start()
    {
	    // The sex selector is hidden whenever the ConfigManager platform check returns true.
	    SexSelectView.SetActive(!ManagerTemplate<ConfigManager>.instance.IsBaiduPlatform());
	    Pool.GetComponent<UIEventListener>(btnMale.gameObject).onClick = OnClickbtnMale;
        Pool.GetComponent<UIEventListener>(btnFemale.gameObject).onClick = OnClickbtnFemale;


    }

    public void InitCreateChar() {
        RandomName();
    }

    /// <summary>
    /// Switching sex keeps each sex's remembered career, so the page shows the last career chosen
    /// for that sex.
    /// </summary>
    void OnClickbtnMale(GameObject go)
    {
        msex = ConfigGroup.SEX_MAN;
        ShowCareerDes();

        MusicManager.instance.PlayMusic("Select_" + mcareer_male + "_" + msex);
    }

    void OnClickbtnFemale(GameObject go)
    {
        msex = ConfigGroup.SEX_WOMAN;
        ShowCareerDes();

        MusicManager.instance.PlayMusic("Select_" + mcareer_female + "_" + msex);
    }

    /// <summary>
    /// Stores the unit's career in the slot for the unit's sex and also switches msex to that sex,
    /// so clicking a female unit while male is shown changes the sex.
    /// </summary>
    public void SelectNewChar(CreateCharUnit unit)
    {   
        switch (unit.career)
        {
            case CreateCharUnit.Career.Warrior:
                mcareer = (short)Career.WARRIOR;
                break;

            case CreateCharUnit.Career.Magician:
                mcareer = (short)Career.MAGICIAN;
                break;

            case CreateCharUnit.Career.Taoist:
                mcareer = (short)Career.TAOIST;
                break;
        }

        switch (unit.sex)
        {
            case CreateCharUnit.Sex.Male:
                msex = ConfigGroup.SEX_MAN;
                mcareer_male = mcareer;
                break;

            case CreateCharUnit.Sex.Female:
                msex = ConfigGroup.SEX_WOMAN;
                mcareer_female = mcareer;
                break;
        }
        ShowCareerDes();

        // Keeps the swipe index in step with the click, so the next swipe moves on from the
        // clicked unit.
        UpdateTempIndex();
    }

    /// <summary>
    /// Leaves the index unchanged when the sex or career matches none of the cases.
    /// </summary>
    void UpdateTempIndex()
    {        
        if (msex == ConfigGroup.SEX_MAN)
        {
            switch (mcareer)
            {
                case (short)Career.WARRIOR:
                    tempIndex_man = 0;
                    break;

                case (short)Career.MAGICIAN:
                    tempIndex_man = 1;
                    break;

                case (short)Career.TAOIST:
                    tempIndex_man = 2;
                    break;
            }
        }
        else if (msex == ConfigGroup.SEX_WOMAN)
        {
            switch (mcareer)
            {
                case (short)Career.WARRIOR:
                    tempIndex_woman = 0;
                    break;

                case (short)Career.MAGICIAN:
                    tempIndex_woman = 1;
                    break;

                case (short)Career.TAOIST:
                    tempIndex_woman = 2;
                    break;
            }
        }
    }

   public void ShowCareerDes()
    {
        // Uses the career remembered for the sex now shown; the [ffff00] prefix on the title is an
        // NGUI color tag.
        short showMcareer = mcareer_male;
        if (msex == ConfigGroup.SEX_WOMAN)
            showMcareer = mcareer_female;

        switch (showMcareer)
        {
            case (short)Career.WARRIOR:
                txtCharCareer.text = "[ffff00]---- " + OTManager.instance.GetOT("CAREER_WARRIOR") + " ----";
                txtCharDes.text = OTManager.instance.GetOT("CAREER_DES_100");
                break;

            case (short)Career.MAGICIAN:
                txtCharCareer.text = "[ffff00]---- " + OTManager.instance.GetOT("CAREER_MAGE") + " ----";
                txtCharDes.text = OTManager.instance.GetOT("CAREER_DES_200");

                break;

            case (short)Career.TAOIST:
                txtCharCareer.text = "[ffff00]---- " + OTManager.instance.GetOT("CAREER_TAOIST") + " ----";
                txtCharDes.text = OTManager.instance.GetOT("CAREER_DES_300");

                break;
        }
        // The music key combines career code and sex code, as "Select_" + career + "_" + sex.
        MusicManager.instance.PlayMusic("Select_" + showMcareer + "_" + msex);
    }

    public void CreatChar()
    {
        string CharName = NameInput.value.Replace(" ", string.Empty);
        // Weighted width makes the 4–12 range mean two to six characters above code 255, or four
        // to twelve narrower ones. Three CJK characters give 6 and pass, while "abc" gives 3 and
        // fails.
        int strWidth = getStringWidet(CharName);
        if (strWidth < 4 || strWidth > 12)
        {
            txtOperHint.text = "名字长度不符合，请输入4-12个字符";
            this.StopAllCoroutines();
            // Stopping the others and restarting PlayFun gives the new hint a full second on
            // screen.
            this.StartCoroutine(PlayFun());			
            return;
        }

        HttpUtil.MarkLoginProgress("CreatCharLogin", "");

        AccountCreateRoleReq data = new AccountCreateRoleReq();
        data.sex = msex;
        // The career sent is the one remembered for the current sex, not mcareer; a sex value
        // outside the two cases leaves career unset here.
        switch (msex) { 
            case ConfigGroup.SEX_MAN:
                data.career = mcareer_male;
            break;
            
            case ConfigGroup.SEX_WOMAN:
                data.career = mcareer_female;
            break;
        }
        data.user_name = CharName;

        StateMachine.Instance.Event("CreateRole", data);

        // Stores the raw input, spaces included, in the same digit encoding the other login pages
        // use.
        PlayerPrefs.SetString(LASTCHAR, getIntString(NameInput.value));
    }

    IEnumerator PlayFun()
    {
        JZLog.Log(txtOperHint.text);
        yield return new WaitForSeconds(1.0f);
        txtOperHint.text = string.Empty;
        JZLog.Log(txtOperHint.text);
    }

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
    /// Uses msex at the time of the call, so a name requested before a sex change fits the earlier
    /// sex.
    /// </summary>
    public void RandomName()
    {
        RandomNameReq data = new RandomNameReq();
        data.sex = msex;
        ProtocolManager.instance.SendMessage(CommandCode.RANDOM_NAME_REQ, data);
        ProtocolManager.instance.AddProtocolListent(CommandCode.RANDOM_NAME_RESP, OnGetRandomNameComp);
    }

    void OnGetRandomNameComp(object[] args)
    {
        RandomNameResp message = args[1] as RandomNameResp;
        NameInput.value = message.name;
    }

    /// <summary>
    /// Routes the swipe to the current sex's unit list.
    /// </summary>
    public void SwipeChar(Gesture gesture)
    {
        if (msex == ConfigGroup.SEX_MAN)
        {
            SwipeChar_Man(gesture);
        }
        else if (msex == ConfigGroup.SEX_WOMAN) {
            SwipeChar_Woman(gesture);
        }
    }

   public void SwipeChar_Man(Gesture gesture)
    {
        // Direction is compared by its enum name. Any other direction leaves the index as it is
        // but still tells the current unit to select itself.
        if (gesture.swipe.ToString() == "Right")
        {
            tempIndex_man = nextCharIndex_man;
        }
        else if (gesture.swipe.ToString() == "Left")
        {
            tempIndex_man = lastCharIndex_man;
        }
        this.CreateCharUnitList_Man[tempIndex_man].SwipeSelectChar();
    }

    public void SwipeChar_Woman(Gesture gesture)
    {
        if (gesture.swipe.ToString() == "Right")
        {
            tempIndex_woman = nextCharIndex_woman;
        }
        else if (gesture.swipe.ToString() == "Left")
        {
            tempIndex_woman = lastCharIndex_woman;
        }
        this.CreateCharUnitList_Woman[tempIndex_woman].SwipeSelectChar();
    }
}
