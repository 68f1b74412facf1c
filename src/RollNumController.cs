/*
 * Animates a number as a row of rolling digit columns, one TweenPosition per decimal place in
 * tplist, with index 0 the ones digit. Each public roll method shows as many columns as the number
 * has characters, hides the rest and repositions the grid. It then sets each active column's tween
 * to slide vertically to its digit's offset and plays all tweens through playRoll. The tables
 * built in Awake map digits 0–9 to multiples of numgap or numgap2: RollNumStyle2 uses numgap2, and
 * the other two methods use numgap. RollNumber continues from each column's previous target, while
 * RollNumFromBegin starts every column at zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RollNumController : MonoBehaviour {

    public List<TweenPosition> tplist;

    public UIGrid numgrid;

    public UIPlayTween playRoll;

    public int numgap = 60;
    public int numgap2 = 47;

    private List<int> numlist2 = new List<int>();

    private List<int> numlist4 = new List<int>();

    public float test = 0.2f;

    void Awake()
    {
        // The tables use numgap values as they stand at Awake, so changing those fields later has
        // no effect. With numgap 60, digit 7 maps to 420.
        for (int i = 0; i < 10; i++)
        {
            numlist4.Add(i * numgap);
        }

        for (int i = 0; i < 10; i++)
        {
            numlist2.Add(i * numgap2);
        }
    }

    public void RollNumber(long num)
    {
        // The column count comes from the decimal string, so 1200 gives 4 columns; columns beyond
        // that are hidden.
        int digitalCount = CalDigit(num);
        for (int i = 0; i < tplist.Count; i++)
        {
            if (i < digitalCount)
            {
                tplist[i].gameObject.SetActive(true);
            }
            else
            {
                tplist[i].gameObject.SetActive(false);
            }
        }
        // numgrid is optional and is repositioned after columns are shown or hidden.
        if (numgrid)
        {
            numgrid.Reposition();
        }

        for (int i = 0; i < tplist.Count; i++)
        {
            if (tplist[i].gameObject.activeInHierarchy)
            {
                CalTo3(tplist[i], i, num);
            }
        }
        playRoll.Play(true);
    }

    public void RollNumFromBegin(long num)
    {
        int digitalCount = CalDigit(num);
        for (int i = 0; i < tplist.Count; i++)
        {
            if (i < digitalCount)
            {
                // Null entries in tplist are skipped here, unlike in the other two roll methods.
                if (tplist[i] != null)
                {
                    tplist[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (tplist[i] != null)
                {
                    tplist[i].gameObject.SetActive(false);
                }
            }
        }
        if (numgrid)
        {
            numgrid.Reposition();
        }

        for (int i = 0; i < tplist.Count; i++)
        {
            if (tplist[i] != null && tplist[i].gameObject.activeInHierarchy)
            {
                CalTo2(tplist[i], i, num);
            }
        }
        playRoll.Play(true);
    }

    public void RollNumStyle2(long num)
    {
        int digitalCount = CalDigit(num);
        for (int i = 0; i < tplist.Count; i++)
        {
            if (i < digitalCount)
            {
                tplist[i].gameObject.SetActive(true);
            }
            else
            {
                tplist[i].gameObject.SetActive(false);
            }
        }
        if (numgrid)
        {
            numgrid.Reposition();
        }

        for (int i = 0; i < tplist.Count; i++)
        {
            if (tplist[i].gameObject.activeInHierarchy)
            {
                CalTo(tplist[i], i, num);
            }
        }
        playRoll.Play(true);
    }


    private void CalTo(TweenPosition tp, int digit, long totalnum)
    {
        if (tp != null)
        {
            // Picks this column's digit: for 4567 and digit 2, 4567 / 100 = 45, and 45 % 10 = 5.
            int numinDigit = (int)(totalnum / ((long)Math.Pow(10, digit)) % 10);
            float x = tp.gameObject.transform.localPosition.x;
            tp.from = new Vector3(x, 0, 0);
            tp.to = new Vector3(x, numlist2[numinDigit], 0);
            tp.duration = 0.5f;
            // Each column gets a random extra 0 to 0.5 seconds, so the columns stop one after
            // another rather than all together.
            tp.duration += UnityEngine.Random.Range(0.0f,0.5f);
        }
    }

    private void CalTo2(TweenPosition tp, int digit, long totalnum)
    {
        if (tp != null)
        {
            int numinDigit = (int)(totalnum / ((long)Math.Pow(10, digit)) % 10);
            float x = tp.gameObject.transform.localPosition.x;
            tp.from = new Vector3(x, 0, 0);
            tp.to = new Vector3(x, numlist4[numinDigit], 0);
            tp.duration = 0.5f;
            tp.duration += UnityEngine.Random.Range(0.0f, 0.5f);
        }
    }

    private void CalTo3(TweenPosition tp, int digit, long totalnum)
    {
        if (tp != null)
        {
            int numinDigit = (int)(totalnum / ((long)Math.Pow(10, digit)) % 10);
            float x = tp.gameObject.transform.localPosition.x;
            Vector3 toValue = tp.to;
            // A non-zero previous target becomes the new start, so the column rolls on from where
            // it stopped; a zero vector starts it at height zero.
            if (toValue != Vector3.zero)
            {
                tp.from = toValue;
            }
            else
            {
                tp.from = new Vector3(x, 0, 0);
            }

            tp.to = new Vector3(x, numlist4[numinDigit], 0);
            tp.duration = 0.5f;
            tp.duration += UnityEngine.Random.Range(0.0f, 0.5f);
        }
    }

    private void FastCalTo(TweenPosition tp, int digit, long totalnum)
    {
        if (tp != null)
        {
            int numinDigit = (int)(totalnum / ((long)Math.Pow(10, digit)) % 10);
            float x = tp.gameObject.transform.localPosition.x;
            tp.from = new Vector3(x, 0, 0);
            tp.to = new Vector3(x, numlist4[numinDigit], 0);
            // A near-instant duration with no random extra time.
            tp.duration = 0.01f;

        }
    }

    private int CalDigit(long num)
    {
        string forDigit = num.ToString();
        return forDigit.Length;
    }

}
