using UnityEngine;

/// <summary>
/// One career/sex figure on the older creation page (PageCreateChar).
/// </summary>
public class CreateCharUnit : MonoBehaviour
{
    public enum Career
    {
        Warrior,
        Magician,
        Taoist,
    }

    public enum Sex
    {
        Male,
        Female,
    }

    public Career career;
    public Sex sex;
    public UITexture CharImage;

    /// <summary>
    /// Brings this figure to the front of its scroll and makes it the page's choice.
    /// </summary>
    public void SwipeSelectChar()
    {
        ScrollAniHelper helper = GetComponent<ScrollAniHelper>();
        if (helper != null)
        {
            helper.ActiveAniHelper();
        }
        PageCreateChar page = GetComponentInParent<PageCreateChar>();
        if (page != null)
        {
            page.SelectNewChar(this);
        }
    }
}
