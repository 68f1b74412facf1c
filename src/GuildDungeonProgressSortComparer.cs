/*
 * Orders GuildDungeonProgress entries ascending by cfg_id, for sorting progress lists by config
 * id.
 */
using System;
using System.Collections.Generic;
using NetProtocol;

public class GuildDungeonProgressSortComparer:IComparer<GuildDungeonProgress>
{
    public GuildDungeonProgressSortComparer()
    {
    }

    public int Compare(GuildDungeonProgress x, GuildDungeonProgress y)
    {        
        return x.cfg_id.CompareTo(y.cfg_id);
    }
}
