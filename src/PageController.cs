using System;
using UnityEngine;

/// <summary>
/// Paging of a storage: currentPage of maxpage (pages of pageLength slots), shown in txtPage;
/// the previous/next buttons and DelegatePage (a swipe) turn the page and call onPageChange.
/// </summary>
public class PageController : MonoBehaviour
{
    public UILabel txtPage;

    public UIButton btnPrevious;

    public UIButton btnNext;

    public int pageLength;

    public int currentPage = 1;

    public int maxpage = 1;

    public Action<int> onPageChange;

    private void Start()
    {
        if (btnPrevious != null)
        {
            Pool.GetComponent<UIEventListener>(btnPrevious.gameObject).onClick = go => DelegatePage(false);
        }
        if (btnNext != null)
        {
            Pool.GetComponent<UIEventListener>(btnNext.gameObject).onClick = go => DelegatePage(true);
        }
    }

    /// <summary>
    /// Turns to the next page (true) or the previous one (false) when there is one.
    /// </summary>
    public void DelegatePage(bool next)
    {
        int page = currentPage + (next ? 1 : -1);
        if (page < 1 || page > maxpage)
        {
            return;
        }
        currentPage = page;
        UpdatePageTXT();
        CheckButton();
        if (onPageChange != null)
        {
            onPageChange(currentPage);
        }
    }

    /// <summary>
    /// Keeps currentPage within 1..maxpage and shows "current/max".
    /// </summary>
    public void UpdatePageTXT()
    {
        if (maxpage < 1)
        {
            maxpage = 1;
        }
        currentPage = Mathf.Clamp(currentPage, 1, maxpage);
        if (txtPage != null)
        {
            txtPage.text = currentPage + "/" + maxpage;
        }
    }

    public void CheckButton()
    {
        if (btnPrevious != null)
        {
            btnPrevious.isEnabled = currentPage > 1;
        }
        if (btnNext != null)
        {
            btnNext.isEnabled = currentPage < maxpage;
        }
    }
}
