using UnityEngine;
using Config;

/// <summary>
/// One career/sex choice on the character-creation view; clicking it selects it there.
/// </summary>
public class CreateCharItem : MonoBehaviour
{
    public enum Career
    {
        None,
        Warrior,
        Magician,
        Taoist,
    }

    public Career career;

    /// <summary>Sex code sent to the server: 1 male, 2 female.</summary>
    public int sex = ConfigGroup.SEX_MAN;

    void OnClick()
    {
        CreateCharView view = GetComponentInParent<CreateCharView>();
        if (view != null)
        {
            view.SelectChar(this);
        }
    }
}
