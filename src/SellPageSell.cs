using UnityEngine;

/// <summary>
/// Sell tab page with no behaviour of its own.
/// </summary>
public class SellPageSell : UIViewBase
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
