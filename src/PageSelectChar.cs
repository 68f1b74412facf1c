/*
 * Lists the account's roles in CharUnit slots, preselects the one with the latest login and enters
 * the game with the selected role. UpdateCharList fills the slots, then either selects the most
 * recent role or, when there are no roles, asks for the create-role page through a notification. A
 * selection can come from SelectChar, a swipe through the slots or ReSelectChar, and tempCharIndex
 * holds the current slot. The enter button is blocked by a flag that Update clears after a frame
 * count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class PageSelectChar : MonoBehaviour
{
	public List<CharUnit> CharUnitList = new List<CharUnit>();

    public UIButton btnEnterGame;
    public UIButton btnBackSelectServer;
    public UITexture ttCareer;

    private RoleSnapshot mSelectRole;

    string LASTCHAR = "LASTCHAR";

    private int firstCharIndex;

    private int tempCharIndex;

    /// <summary>
    /// Enter-button block: set on click and cleared by Update after about 200 frames.
    /// </summary>
    bool IsClickedButton = false;
    int delayIndex = 0;

    private int nextCharIndex
    {
        get
        {
            int tempIndex = tempCharIndex + 1;
            int count = this.CharUnitList.Count;
            if (tempIndex >= count)
            {
                tempIndex = 0;
            }
            return tempIndex;
        }
    }

    private int lastCharIndex
    {
        get
        {
            int tempIndex = tempCharIndex - 1;
            int count = this.CharUnitList.Count;
            if (tempIndex < 0)
            {
                tempIndex = count - 1;
            }
            return tempIndex;
        }
    }

    void Start()
    {
       Pool.GetComponent<UIEventListener>(btnEnterGame.gameObject).onClick = OnClickbtnEnterGame;

    }

    void OnClickbtnEnterGame(GameObject go)
    {
        // Clicks are ignored while the flag is set. The flag is set even when no role is selected,
        // so such a click also blocks for the full period.
        if (IsClickedButton) return;
        IsClickedButton = true;
        if (mSelectRole != null)
        {
            HttpUtil.MarkLoginProgress("SelectCharLogin", "");

            AccountEnterReq req = new AccountEnterReq();
            req.device = ManagerTemplate<SDKManager>.instance.GetDeviceID();
            req.user_id = mSelectRole.user_id;

            PlayerPrefs.SetString(LASTCHAR, getIntString(mSelectRole.user_name));

            SettingManager.instance.loginSnapShot = mSelectRole;

			// The LoginEnter event is raised only after the fade-out finishes.
			AutoFade.FadeOut(()=>StateMachine.Instance.Event("LoginEnter", req));
        }
    }

    void Update()
    {
        if (IsClickedButton) {
            // The post-increment compares before counting up, so the flag clears on the 201st
            // frame after the click.
            if (delayIndex++ == 200) {
                delayIndex = 0;
                IsClickedButton = false;
            }
        }
    }

    public void UpdateCharList(RoleSnapshot[] list)
    {
        ClearCharList();

        // Slot i receives role i, so the list must not hold more roles than there are slots.
        int Length1 = list.Length;
        for (int i = 0; i < Length1; i++)
        {
            this.CharUnitList[i].UpdateCharUnit(list[i]);
        }

        if (list.Length > 0)
        {
            int j = 0;
            RoleSnapshot latestRole = null;
            // Finds the greatest last_login_time. On a tie the earlier role in the list wins,
            // because only a strictly greater time replaces it.
            for (int i = 0; i < list.Length; i++)
            {
                if (latestRole == null)
                {
                    latestRole = list[i];
                    j = i;
                }
                else if (latestRole.last_login_time < list[i].last_login_time)
                {
                    latestRole = list[i];
                    j = i;
                }
            }
            
            if (latestRole != null) {
                // The slot's toggle and visual selection run in a coroutine, while the model
                // selection below happens at once.
                this.StartCoroutine(DelaySelectCharUnit(j));
                
                firstCharIndex = j;
                tempCharIndex = firstCharIndex;
                SelectChar(latestRole);
            }
        }
        else
        {
            // With no roles, the create-role notification is sent through a zero-delay Invoke
            // instead of directly.
            Invoke("PrepareCreateChar", 0);
        }
    }

    /// <summary>
    /// Sets the toggle first, then waits for two end-of-frame points before calling SelectChar on
    /// the unit.
    /// </summary>
    IEnumerator DelaySelectCharUnit(int index) {      
        this.CharUnitList[index].SelectToggle();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        this.CharUnitList[index].SelectChar();
    }   

    public void ReSelectChar()
    {
        this.CharUnitList[tempCharIndex].SelectChar();
    }

    private string getIntString(string name) {
        string na = string.Empty;
        byte[] arr = System.Text.Encoding.Default.GetBytes(name);

        foreach (int str in arr)
        {
            na += str.ToString();
        }
        return na;
    }

    public void SelectChar(RoleSnapshot roledata)
    {
        // Selecting the same role again does nothing. A role found in no slot updates mSelectRole
        // but leaves the highlights as they were.
        if (this.mSelectRole != roledata)
        {   
            this.mSelectRole = roledata;

            int index = CharUnitList.FindIndex(e => e.roledata == mSelectRole);
            if (index != -1)
            {
                Vector3 itemPos = this.CharUnitList[index].gameObject.transform.localPosition;

                this.tempCharIndex = index;
                for (int i = 0; i < this.CharUnitList.Count; i++)
                {
                    if (i == this.tempCharIndex)
                    {
                        this.CharUnitList[i].selectRoleOper(true);
                    }
                    else
                    {
                        this.CharUnitList[i].selectRoleOper(false);
                    }
                }
            }
        }
    }

    public void PrepareCreateChar()
    {
        Facade.Instance.SendNotification("LOGIN_PREPARE_CREATE_ROLE");
    }

    private void ClearCharList()
    {
        foreach (var item in this.CharUnitList)
        {
            if (item != null)
            {
                item.ClearCharUnit();
            }
        }
    }

    public void SwipeChar(Gesture gesture)
    {
        // Here a left swipe moves forward and a right swipe moves back, the opposite of
        // PageCreateChar.
        if (gesture.swipe.ToString() == "Left")
        {
            tempCharIndex = nextCharIndex;
       }
        else if (gesture.swipe.ToString() == "Right")
        {
            tempCharIndex = lastCharIndex;

        }
        CharUnitList[tempCharIndex].SelectChar();
    }

    public void OnClickBtnDeleteRole() { }
}
