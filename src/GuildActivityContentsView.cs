/*
 * On each enable, fetches the guild activities and splits them into rows of numPerRow, each handed
 * to a GuildActivityContentRow.
 */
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
        // Rounds up so a partial row is kept. For example, 12 activities at 5 per row give 3 rows
        // of 5, 5 and 2.
        int rowNum = Mathf.CeilToInt((float) acts.Count/numPerRow);
        rows.Reset(rowNum, 1, rowNum);
        for (int i = 0; i < rows.items.Count; i++)
        {
            // The start index is i * numPerRow, so it lines up with Count for any
            // numPerRow.
            rows.items[i].GetComponent<GuildActivityContentRow>()
                .UpdateContent(acts.GetRange(i * numPerRow, Mathf.Min((acts.Count - i * numPerRow), numPerRow)));
        }
    }
}
