/*
 * Declares the bag panel's inspector-wired buttons, item grid and page navigator, with a private
 * object list and a static flag.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class LuckyBag : Panel
{
    public UIButton closeButton;
    public UIButton backToLucky;
    public UIButton getAllButton;
    public GameObject itemShow;
    public UIGrid itemGrid;
    private List<GameObject> itemList = new List<GameObject>();
    public PageNav pageNav;
    private static bool HasInit = false;
}
