using UnityEngine;
using NetProtocol;

/// <summary>
/// One role slot on the character-select page: shows the role's name and level, and selecting
/// it makes the role the one PageSelectChar enters with.
/// </summary>
public class CharUnit : MonoBehaviour
{
    public RoleSnapshot roledata;

    public UILabel txtName;
    public UILabel txtLevel;
    public UIToggle toggle;
    public GameObject selectMark;

    public void UpdateCharUnit(RoleSnapshot role)
    {
        roledata = role;
        txtName.text = role.user_name;
        txtLevel.text = role.level.ToString();
    }

    public void ClearCharUnit()
    {
        roledata = null;
        txtName.text = string.Empty;
        txtLevel.text = string.Empty;
        selectRoleOper(false);
    }

    public void SelectToggle()
    {
        toggle.value = true;
    }

    /// <summary>
    /// An empty slot leads to the create page.
    /// </summary>
    public void SelectChar()
    {
        if (roledata == null)
        {
            GetComponentInParent<PageSelectChar>().PrepareCreateChar();
            return;
        }
        PageSelectChar page = GetComponentInParent<PageSelectChar>();
        if (page != null)
        {
            page.SelectChar(roledata);
        }
    }

    public void selectRoleOper(bool isSelected)
    {
        selectMark.SetActive(isSelected);
    }

    void OnClick()
    {
        SelectChar();
    }
}
