/*
 * Shows one key/value pair in two labels; SetData casts its object to KeyValuePair<string,
 * string>, so any other content type throws InvalidCastException.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;

public class AlertPanelTextlistItem : AlertPanelContent
{
    public UILabel key;
    public UILabel val;

    public override void SetData(object obj)
    {
        KeyValuePair<string, string> kv = (KeyValuePair<string, string>)obj;
        UpdateContent(kv);
    }

    public void UpdateContent(KeyValuePair<string, string> kv)
    {
        key.text = kv.Key;
        val.text = kv.Value;
    }
}
