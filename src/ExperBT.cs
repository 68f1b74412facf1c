/*
 * A clickable side entry of the chapter map. setInfo gives it its index and owning plane, and
 * until that call clicks do nothing. setDecLab, isLock and setLineInfo fill the labels and the
 * state that OnClick reads. A locked entry only shows its end text as a tip, while an open one
 * hands its name, line or end text to the plane according to its index.
 */
using UnityEngine;

/// <summary>
/// A side entry of the chapter map (NewChaptePlane): 0 the chapter's field map (one per line),
/// 1 the experience dungeon, 2 the chapter boss. Clicking an open entry hands it to the plane.
/// </summary>
public class ExperBT : MonoBehaviour
{
    public UILabel nNameLab;
    public UILabel nDecLab;
    public UILabel nDecEndLab;
    public UILabel nLineLab;
    public UISprite nIcon;
    public GameObject nLockObj;

    private int mIndex;
    private bool mIsLock;
    private NewChaptePlane mPlane;
    private NetProtocol.LineInfo mLine;

    public void setInfo(string name, int index, NewChaptePlane plane, string icon)
    {
        mIndex = index;
        mPlane = plane;
        if (nNameLab != null)
        {
            nNameLab.text = name;
        }
        if (nIcon != null)
        {
            nIcon.spriteName = icon;
        }
    }

    public void setDecLab(string dec, string decEnd)
    {
        if (nDecLab != null)
        {
            nDecLab.text = dec;
        }
        if (nDecEndLab != null)
        {
            nDecEndLab.text = decEnd;
        }
    }

    public void isLock(bool isLock)
    {
        // Kept for OnClick, which stops locked entries before the index switch.
        mIsLock = isLock;
        if (nLockObj != null)
        {
            nLockObj.SetActive(isLock);
        }
    }

    public void setLineInfo(NetProtocol.LineInfo line)
    {
        mLine = line;
        if (nLineLab != null && line != null)
        {
            nLineLab.text = (line.line + 1) + "线";   // one-based, as the map panel's LineUnit names lines
        }
    }

    void OnClick()
    {
        if (mPlane == null)
        {
            return;
        }
        if (mIsLock)
        {
            // The end-description label doubles as the reason text shown for a locked entry.
            TipsManager.ShowTip(nDecEndLab != null ? nDecEndLab.text : string.Empty);
            return;
        }
        switch (mIndex)
        {
            case 0:
                mPlane.sentTrans(nNameLab != null ? nNameLab.text : string.Empty, mIsLock, mLine != null ? mLine.line : 0);
                break;
            case 1:
                mPlane.OpenExpPlane();
                break;
            case 2:
                mPlane.sentBossHome(nDecEndLab != null ? nDecEndLab.text : string.Empty, !mIsLock);
                break;
        }
    }
}
