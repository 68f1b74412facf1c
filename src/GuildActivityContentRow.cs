/*
 * Lays out one row of activity units, one cell per activity, and passes each activity to the
 * GuildActivityContentUnit at the same index.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;

public class GuildActivityContentRow : MonoBehaviour
{
    public PhalanxBox rowContainer; 

    public void UpdateContent(List<DataGuildActivity> acts)
    {
        rowContainer.Reset(1, acts.Count, acts.Count);
        for (int i = 0; i < rowContainer.items.Count; i++)
        {
            rowContainer.items[i].GetComponent<GuildActivityContentUnit>().UpdateContent(acts[i]);
        }
    }
}
