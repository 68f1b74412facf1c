using UnityEngine;

/// <summary>
/// The red point of a button (UIButton.hint): shown while its status is RedPointStatus.SHOW, with
/// the count in txtNum when there is one.
/// </summary>
public class ButtonHint : MonoBehaviour, IRedPointView
{
    public UILabel txtNum;

    public string id;

    private int _status = RedPointStatus.HIDE;

    public int status
    {
        get { return _status; }
        set
        {
            _status = value;
            gameObject.SetActive(value == RedPointStatus.SHOW);
        }
    }

    public void SetId(string id)
    {
        this.id = id;
    }

    public void SetHintNum(int num)
    {
        if (txtNum != null)
        {
            txtNum.text = num > 0 ? num.ToString() : string.Empty;
        }
    }
}
