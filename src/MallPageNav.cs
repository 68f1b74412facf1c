using UnityEngine;

/// <summary>
/// The page counter under a mall/shop list: a PageNav that shows "current/max".
/// </summary>
public class MallPageNav : PageNav
{
    public UILabel txtPage;

    protected override void OnPageChangedRender(int currentPage, int minPage, int maxPage)
    {
        if (txtPage != null)
        {
            txtPage.text = currentPage + "/" + maxPage;
        }
    }
}
