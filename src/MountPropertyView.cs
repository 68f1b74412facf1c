using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// The attribute block of the mount-soul training page: one row per attribute the soul gives.
/// </summary>
public class MountPropertyView : MonoBehaviour
{
    public List<PropertyUnit> propertyUnits;

    public void ShowAttrs(PlayerChangeInt64[] attrs)
    {
        int count = attrs == null ? 0 : attrs.Length;
        for (int i = 0; propertyUnits != null && i < propertyUnits.Count; i++)
        {
            bool show = i < count;
            propertyUnits[i].gameObject.SetActive(show);
            if (!show) continue;
            string name = ((PlayerProperty.IntPropertyUpdateType)attrs[i].index).ToString();
            propertyUnits[i].SetPropertyDirectly(OTManager.instance.GetOT("property_" + name), attrs[i].data.ToString());
        }
    }
}
