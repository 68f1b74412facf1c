/*
 * Number popup effect. SetInfo turns on the effect, sets digit sprites and times the tweens from
 * count. PlayBack starts the fade-out tweens 0.2 s later, and Endz destroys the object.
 */
using UnityEngine;

public class RideEffectControl : MonoBehaviour {

    public UISprite nNumber_1;
    public UISprite nNumber_2;
    public UISprite nNumber_3;
    public UITable nTable;
    public GameObject nNumberObj;
    public GameObject nNumberParentObj;
    public GameObject nNumberSecParentObj;
    public GameObject nEffect;


    public void SetInfo(int x, int y, int count)
    {
        nEffect.SetActive(true);
        if (x > 0)
        {
            nNumber_1.spriteName = "ride_" + x.ToString();
        }

        Vector3 v3 = new Vector3(nNumberParentObj.transform.localPosition.x, nNumberParentObj.transform.localPosition.y, nNumberParentObj.transform.localPosition.z);
        Vector3 v4 = new Vector3(nNumberSecParentObj.transform.localPosition.x, nNumberSecParentObj.transform.localPosition.y, nNumberSecParentObj.transform.localPosition.z);

        // When y is positive, the "10" sprite and the y sprite are shown and the two number groups
        // move to x = 60 and -60. Otherwise the extra sprites are hidden and the group positions
        // are left as they are.
        if (y > 0)
        {
            nNumber_2.spriteName = "10";
            nNumber_3.spriteName = "ride_" + y.ToString();
            nNumber_2.gameObject.SetActive(true);
            nNumber_3.gameObject.SetActive(true);


            v3.x = 60;
            v4.x = -60;

            nNumberParentObj.transform.localPosition = v3;
            nNumberSecParentObj.transform.localPosition = v4;
            

        }
        else
        {
            nNumber_2.gameObject.SetActive(false);
            nNumber_3.gameObject.SetActive(false);
        }
        // Tween time is 1 / count clamped to 0.25–0.3 s. Examples: count 2 gives 0.5, cut to 0.3;
        // count 5 gives 0.2, raised to 0.25; count 0 gives infinity, which becomes 0.3.
        float timR = 1.0f / count;
        timR = timR > 0.25f ? timR : 0.25f;
        timR = timR > 0.3f ? 0.3f : timR;
        nNumberObj.GetComponent<TweenPosition>().duration =timR ;
        nNumberObj.GetComponents<TweenAlpha>()[0].duration = timR;

        nTable.Reposition();

    }
    public void PlayBack()
    {
        // Invoke finds PlayTweens by name, so renaming that method breaks this call.
        Invoke("PlayTweens", 0.2f);
    }
    void PlayTweens()
    {
        // Uses the second TweenAlpha on nNumberObj, while SetInfo sets the first, so the object
        // needs two.
        nNumberObj.GetComponents<TweenAlpha>()[1].Play();
        nNumberParentObj.GetComponent<TweenScale>().Play();
    }
    public void Endz()
    {
        GameObject.Destroy(this.gameObject);
    }

}
