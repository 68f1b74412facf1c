/*
 * Tick object whose Update does no work on any tick.
 */
using PrireLin.Interfaces;
using PrireLin.Managers;
using UnityEngine;

public class AutoATKStateAction : ITickObject
{
    private int index = 0;

    public void Update()
    {

    }
}
