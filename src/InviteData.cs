/*
 * Plain data: an invite candidate, and a player id with its Cd value.
 */
using UnityEngine;

public class InviteData {
	public long Id;
	public short Pro;
	public string Name;
	public short Level;
}
public class InviteOrRequestPartyCD
{
    public long Id;
    public int Cd;
}
