/*
 * Holds three integer counters that start at zero; clear() sets all three back to zero.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;
using Config;

public class CurDungeonDataEx
{
    public int nCheapt = 0;
    public int nJie = 0;
    public int nHard = 0;
    public void clear()
    {
        nCheapt = 0;
        nJie = 0;
        nHard = 0;
    }
}
