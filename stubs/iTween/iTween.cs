// Stand-in for the iTween plugin: MoveTo moves a GameObject's world position to the target over the
// engine's frames (after an optional delay, with the given ease), then sends the oncomplete message
// (to oncompletetarget, else the moved object) with oncompleteparams, as iTween does, and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float time;
    private float delay;
    private string easeType;
    private string onComplete;
    private GameObject onCompleteTarget;
    private object onCompleteParams;
    private float elapsed;
    private bool started;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        // Keys are matched without regard to case, as iTween does.
        Hashtable lowered = new Hashtable();
        foreach (DictionaryEntry entry in args) lowered[entry.Key.ToString().ToLower()] = entry.Value;
        args = lowered;
        iTween tween = target.AddComponent<iTween>();
        tween.to = (Vector3)args["position"];
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.easeType = args["easetype"] as string;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.onCompleteParams = args["oncompleteparams"];
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (!started)
        {
            if (elapsed < delay) return;
            started = true;
            elapsed -= delay;
            from = transform.position;
        }
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        transform.position = from + (to - from) * Ease(t);
        if (t < 1f) return;

        transform.position = to;
        Destroy(this);
        if (onComplete != null)
            onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
    }

    // Only the ease src passes is computed; any other name moves linearly.
    private float Ease(float t)
    {
        if (easeType == "easeInSine") return 1f - Mathf.Cos(t * (Mathf.PI / 2f));
        return t;
    }
}
