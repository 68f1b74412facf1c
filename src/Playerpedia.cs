/*
 * Serialized ScriptableObject asset holding a list of player entries, each an integer id and a
 * name that defaults to "name".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Playerpedia : ScriptableObject
{
    public List<PlayerEntry> entries;
}
[Serializable]
public class PlayerEntry
{
    public int id;
    public string name = "name";
}
