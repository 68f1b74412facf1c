// Stand-in for the NGUI plugin: SpringPosition, which springs an object to a local position over the
// frames (UIGrid's animateSmoothly).
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Transform t = transform;
        t.localPosition = Vector3.Lerp(t.localPosition, target, NGUIMath.SpringLerp(strength, Time.deltaTime));
        if ((target - t.localPosition).sqrMagnitude < 0.01f)
        {
            t.localPosition = target;
            enabled = false;
        }
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
