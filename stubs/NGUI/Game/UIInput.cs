// Stand-in for the NGUI plugin: UIInput, a text field. It holds its value (shown in its label), runs
// onChange when the value changes, takes typed text while selected and runs onSubmit on Enter.
// It shows its value in a UILabel, which compiles with the game's code, so this file does too.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    private static UIInput current;

    public UILabel label;
    public KeyboardType keyboardType = KeyboardType.Default;
    public int characterLimit = 0;
    public int selectionStart;
    public int selectionEnd;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private string mValue = "";
    private string mDefaultText = "";
    private bool mInitDone;

    public string value
    {
        get { return mValue ?? ""; }
        set
        {
            Init();
            if (value == null) value = "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            selectionStart = selectionEnd = mValue.Length;
            UpdateLabel();
            ExecuteOnChange();
        }
    }

    /// <summary>Whether the field has the input focus (UICamera.selectedObject).</summary>
    public bool isSelected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (!value) { if (isSelected) UICamera.selectedObject = null; }
            else UICamera.selectedObject = gameObject;
        }
    }

    void Awake() { Init(); }

    private void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        if (label != null) mDefaultText = label.text;
        UpdateLabel();
    }

    /// <summary>Shows the value in the label, or the label's starting text while the value is empty.</summary>
    public void UpdateLabel()
    {
        if (label == null) return;
        label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }

    void Update()
    {
        if (!isSelected) return;
        string typed = Input.inputString;
        if (!string.IsNullOrEmpty(typed))
        {
            string s = value;
            for (int i = 0; i < typed.Length; i++)
            {
                char c = typed[i];
                if (c == '\b') { if (s.Length > 0) s = s.Substring(0, s.Length - 1); }
                else if (c != '\n' && c != '\r') s += c;
            }
            value = s;
        }
        if (Input.GetKeyDown(KeyCode.Return)) Submit();
    }

    /// <summary>Runs onSubmit with the current value.</summary>
    public void Submit()
    {
        if (!NGUITools.GetActive(this) || current != null) return;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = null;
    }

    private void ExecuteOnChange()
    {
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}
