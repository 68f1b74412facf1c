/*
 * When the attached UILabel is clicked, finds the link under the last UICamera hit point and
 * passes it to the handler set through SetEvent. It does nothing when there is no label, no link
 * or no handler.
 */
using UnityEngine;
public class UrlLabEvent : MonoBehaviour
{
    public void SetEvent(System.Action<string> even)
    {
        nEventBt = even;
    }

    void OnClick()
    {
        UILabel lab = this.GetComponent<UILabel>();
        if (null == lab)
            return;

        string urls = lab.GetUrlAtPosition(UICamera.lastHit.point);

        if(string.IsNullOrEmpty(urls) || null == nEventBt)
            return;

        nEventBt(urls);
    }

    System.Action<string> nEventBt;
}
