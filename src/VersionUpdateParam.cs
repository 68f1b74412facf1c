/*
 * Pairs a server's info with a callback that receives this object.
 */
using System;
using NetProtocol;

/// <summary>
/// Version update parameters.
/// </summary>
public class VersionUpdateParam
{
    public ServerInfo serverInfo;
    public Action<VersionUpdateParam> backAction;
}
