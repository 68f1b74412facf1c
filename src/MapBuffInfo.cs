/*
 * Plain record pairing an index and effect id with a list of MapBuff positions; the list is stored
 * as given.
 */
using UnityEngine;

public class MapBuffInfo {
    public int index = 0;
    public int effectid = 0;
    public System.Collections.Generic.List<NetProtocol.MapBuffPos> posList;
    public MapBuffInfo(int index,int effectid ,System.Collections.Generic.List<NetProtocol.MapBuffPos> list)
    {
        this.index = index;
        this.effectid = effectid;
        posList = list;
    }
}
