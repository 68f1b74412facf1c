/*
 * Holds one active buff: its ids, server state and config entry.
 */
using UnityEngine;

public class BuffData
{
    public long id;
    public long cfgID;
    public NetProtocol.PlayerBuffInfo info;
    public Config.Buffcfg infoCfg;

    public BuffData()
    {

    }
}
