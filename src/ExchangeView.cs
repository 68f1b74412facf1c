/*
 * Declares the exchange panel's UI references: the points readout and slider, the item list, the
 * navigation and recharge buttons, a yes/no dialog and a tips anchor.
 */
using NetProtocol;
using PrireLin.Managers;
using PrireLin.Log;
using UnityEngine;

public class ExchangeView : Panel
{
    public UILabel currentPoints;
    public UISlider currentPointsSlider;
    public UIScrollView dragPanel;
    public PageScrollView pageScrollView;
    public UIButton back;
    public UIButton close;
    public UIButton recharge;
    public GameObject dialog;
    public UIButton BtnYes;
    public UIButton BtnNo;
    public UILabel yuanbao;
    public UITable yuanbaoTable;
    public GameObject tipsPlace;

    private UIProgressBar scroll;

    /// <summary>
    /// Static, so its value is shared by every ExchangeView instance and outlives any one panel.
    /// </summary>
    private static bool isFirst = true;
}
