/*
 * Displays one property bonus row: a localized property name and a signed value.
 */
using UnityEngine;
using PrireLin.Managers;

public class AchievementPropertiesItem : MonoBehaviour
{
    public const string PRE = "property_";

    private UILabel _propertiesTitle;
    private UILabel _propertiesValue;

	private void Awake ()
    {
        _propertiesTitle = UIUtil.GetChildByName<UILabel>(gameObject, "propertiesTitle");
        _propertiesValue = UIUtil.GetChildByName<UILabel>(gameObject, "propertiesValue");
    }

    /// <summary>
    /// The title text is looked up by "property_" plus the enum member's name. The value gets a
    /// plus sign, so 50 shows as "+50".
    /// </summary>
    public void SetData(PlayerProperty.IntPropertyUpdateType key, long value)
    {
        _propertiesTitle.text = OTManager.Get(PRE + key.ToString());
        _propertiesValue.text = "+" + value;
    }
}
