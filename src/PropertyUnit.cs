using UnityEngine;

/// <summary>
/// One attribute row: name and value, optionally the compared/next value with an up or down
/// arrow.
/// </summary>
public class PropertyUnit : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtValue;
    public UILabel txtNextValue;
    public UISprite arrowSprite;

    public void SetPropertyDirectly(string title, string value)
    {
        if (txtName != null) txtName.text = title;
        if (txtValue != null) txtValue.text = value;
    }

    /// <summary>Shows the value and the compared value; an empty sprite name hides the arrow.</summary>
    public void SetCompreProperty(string title, string value, string spriteName, string compareValue)
    {
        SetPropertyDirectly(title, value);
        if (txtNextValue != null) txtNextValue.text = compareValue;
        if (arrowSprite != null)
        {
            arrowSprite.gameObject.SetActive(!string.IsNullOrEmpty(spriteName));
            arrowSprite.spriteName = spriteName;
        }
    }
}
