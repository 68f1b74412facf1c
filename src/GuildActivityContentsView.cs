using System.Collections.Generic;
using Config;
using UnityEngine;

public class GuildActivityContentsView : MonoBehaviour
{
    public PhalanxBox rows;
    public int numPerRow = 5; 
    void OnEnable()
    {
        UpdateContent();
    }

    public void UpdateContent()
    {
        List<DataGuildActivity> acts = ManagerTemplate<GuildManager>.instance.GetGuildActivities();
        // Rounds up so a partial last row is kept, e.g. 12 activities at 5 per row gives 3 rows of
        // 5, 5 and 2.
        int rowNum = Mathf.CeilToInt((float) acts.Count/numPerRow);
        rows.Reset(rowNum, 1, rowNum);
        for (int i = 0; i < rows.items.Count; i++)
        {
            // The start index is hard-coded as i * 5, so it only lines up with Count when
            // numPerRow stays 5.
            rows.items[i].GetComponent<GuildActivityContentRow>()
                .UpdateContent(acts.GetRange(i * 5, Mathf.Min((acts.Count - i * 5), numPerRow)));
        }
    }
}
