// Stand-in for the Unity engine: uGUI graphics (UnityEngine.UI Graphic, MaskableGraphic, RawImage).
// They hold colour and texture; CrossFadeAlpha moves the alpha to the target over the given time on
// the frame loop (at once for a zero duration). Nothing is drawn.
using System.Collections;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        float m_Alpha = 1f;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        // The alpha the element shows with, besides its colour's (what CrossFadeAlpha moves).
        internal float canvasAlpha => m_Alpha;

        public RectTransform rectTransform => gameObject.EnsureRectTransform();

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            StopCoroutine("Fade");
            if (duration <= 0f || !isActiveAndEnabled) { m_Alpha = alpha; return; }
            StartCoroutine(Fade(alpha, duration, ignoreTimeScale));
        }

        IEnumerator Fade(float target, float duration, bool ignoreTimeScale)
        {
            float from = m_Alpha, t = 0f;
            while (t < duration)
            {
                t += Time.deltaTime;
                m_Alpha = Mathf.Lerp(from, target, t / duration);
                yield return null;
            }
            m_Alpha = target;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }
}
