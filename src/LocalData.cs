/*
 * Plain locally saved account record: a key, a player name that starts as "Player", and
 * quick-login data.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
public class LocalData
{
    public string key;
    public string PlayerName;
    public QuickLoginData quicklogindata = new QuickLoginData();
    
    public LocalData()
    {
        PlayerName = "Player";
    }
}
