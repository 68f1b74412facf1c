using UnityEngine;

/// <summary>
/// A "- n +" count chooser: FinalNum is the chosen count (at least 1, at most maxNum); every
/// change calls OnProvideNumUpdate with this object.
/// </summary>
public class AddMinerNum : MonoBehaviour
{
    public delegate void NumUpdate(GameObject go);

    public UIButton btnAdd;
    public UIButton btnMinus;
    public UILabel txtNum;
    public int maxNum = 99;
    public NumUpdate OnProvideNumUpdate;

    private int mNum = 1;

    public int FinalNum
    {
        get { return mNum; }
    }

    void Start()
    {
        if (btnAdd != null) UIEventListener.Get(btnAdd.gameObject).onClick = go => SetNum(mNum + 1);
        if (btnMinus != null) UIEventListener.Get(btnMinus.gameObject).onClick = go => SetNum(mNum - 1);
    }

    public void ResetAddMinerNum()
    {
        SetNum(1);
    }

    private void SetNum(int num)
    {
        mNum = Mathf.Clamp(num, 1, Mathf.Max(1, maxNum));
        if (txtNum != null) txtNum.text = mNum.ToString();
        if (OnProvideNumUpdate != null) OnProvideNumUpdate(gameObject);
    }
}
