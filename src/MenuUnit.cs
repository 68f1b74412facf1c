using UnityEngine;

/// <summary>
/// An entry of a menu: its title in txtTitle; a click on it runs _OnClickMenu.
/// </summary>
public class MenuUnit : MonoBehaviour
{
    public UILabel txtTitle;

    protected virtual void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick = go => _OnClickMenu();
    }

    public void UpdateMenuTitle(string title)
    {
        if (txtTitle == null)
        {
            txtTitle = GetComponentInChildren<UILabel>();
        }
        if (txtTitle != null)
        {
            txtTitle.text = title;
        }
    }

    /// <summary>
    /// Hook: what the entry does when clicked (MapMenuUnit walks to its target).
    /// </summary>
    protected virtual void _OnClickMenu()
    {
    }
}
