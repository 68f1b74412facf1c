/*
 * Clamped page counter: Init sets the range and callback, and each change of CurrentPage is
 * clamped to minPage..maxPage and then calls the render hook and the callback.
 */
using UnityEngine;
using System;

public class PageNav : MonoBehaviour
{
    private int currentPage = 0;
    private int maxPage = 0;
    private int minPage = 0;

    private Action OnPageChanged;
    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
        set
        {
            // Equality is checked before clamping, so Next on the last page still reruns the
            // render hook and the callback.
            if (value == currentPage)
            {
                return;
            }
            if (value > maxPage)
            {
                value = maxPage;
            }
            if (value < minPage)
            {
                value = minPage;
            }
            currentPage = value;

            OnPageChangedRender(currentPage, minPage, maxPage); 
            if (OnPageChanged != null)
            {
                OnPageChanged();
            }

        }
    }
    public int MaxPage
    {
        get
        {
            return maxPage;
        }
    }

    public int MinPage
    {
        get
        {
            return minPage;
        }
    }

    public int PageCount
    {
        get
        {
            return MaxPage - MinPage + 1;
        }
    }
    public void Init(int currentPage, int maxPage, int minPage = 1, Action onPageChanged = null)
    {
        this.OnPageChanged = onPageChanged;
        // An inverted range collapses to a single page; for example, max 0 with min 1 gives 1..1.
        if (maxPage < minPage)
        {
            maxPage = minPage;
        }
        this.maxPage = maxPage;
        this.minPage = minPage;
        // Setting -1 first makes the setter run even when the new page equals the old one, so Init
        // redraws and calls back unless the page passed is -1.
        this.currentPage = -1;
        CurrentPage = currentPage;
    }


    public void Prev()
    {
        CurrentPage--;
    }

    public void Next()
    {
        CurrentPage++;
    }

    protected virtual void OnPageChangedRender(int currentPage, int minPage, int maxPage)
    {

    }
}
