using UnityEngine;

/// <summary>
/// A damage or healing number popping out of an avatar: it starts at the avatar, flies for
/// LifeTime seconds in the way its EffectType gives (away from the attacker for hurts, straight
/// up for cures), fades out, and goes back to the pool.
/// </summary>
public class NumberPopView : MonoBehaviour
{
    public enum ColorType
    {
        red,
        gray,
        green,
    }

    public enum EffectType
    {
        normalHurt,
        critHurt,
        myHurt,
        cure,
    }

    public UILabel numLabel;
    public UILabel addLabel;
    public UISprite typeSprite;

    public const float LifeTime = 1.0f;
    private const float FlyDistance = 60f;

    private Vector3 startPos;
    private Vector3 flyDir = Vector3.up;
    private float elapsed;
    private bool playing;
    private EffectType effectType;

    /// <summary>
    /// Back to a blank popup before it is reused from the pool.
    /// </summary>
    public void Reset()
    {
        elapsed = 0f;
        playing = false;
        flyDir = Vector3.up;
        numLabel.text = string.Empty;
        numLabel.alpha = 1f;
        addLabel.text = string.Empty;
        addLabel.alpha = 1f;
        typeSprite.gameObject.SetActive(false);
    }

    public void InitWithPlayViewPosition(Vector3 position)
    {
        startPos = position;
        transform.localPosition = position;
    }

    /// <summary>
    /// The sign ("+" or "-") and any text shown before the number.
    /// </summary>
    public void ShowAdd(string sign, string extra = "")
    {
        addLabel.text = sign + extra;
    }

    public void SetNumber(string number, ColorType color, string extra = "")
    {
        numLabel.text = number + extra;
        Color c = GetColor(color);
        numLabel.color = c;
        addLabel.color = c;
    }

    /// <summary>
    /// Shows a type mark (e.g. the critical-hit word) from the sprite spriteName, offset units to
    /// the left of the number.
    /// </summary>
    public void SetType(string offset, string spriteName)
    {
        typeSprite.spriteName = spriteName;
        typeSprite.gameObject.SetActive(true);
        float x;
        if (float.TryParse(offset, out x))
        {
            typeSprite.transform.localPosition = new Vector3(-x, 0f, 0f);
        }
    }

    /// <summary>
    /// Starts the flight. direction is from the hurt avatar towards the attacker; hurts fly the
    /// other way and rise, cures and zero directions rise straight up.
    /// </summary>
    public void SetEffectType(EffectType type, Vector3 direction)
    {
        effectType = type;
        Vector3 away = new Vector3(-direction.x, -direction.y, 0f).normalized;
        flyDir = type == EffectType.cure || away == Vector3.zero ? Vector3.up : (away + Vector3.up).normalized;
        elapsed = 0f;
        playing = true;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / LifeTime);
        transform.localPosition = startPos + flyDir * (FlyDistance * t);
        if (effectType == EffectType.critHurt)
        {
            // A crit first grows to 1.5 times its size, then settles back.
            float punch = t < 0.2f ? 1f + 2.5f * t : 1.5f - 0.5f * Mathf.Clamp01((t - 0.2f) / 0.3f);
            numLabel.transform.localScale = Vector3.one * punch;
        }
        float alpha = t < 0.6f ? 1f : 1f - (t - 0.6f) / 0.4f;
        numLabel.alpha = alpha;
        addLabel.alpha = alpha;
        if (t >= 1f)
        {
            playing = false;
            Pool.Recycle(gameObject);
        }
    }

    static Color GetColor(ColorType color)
    {
        switch (color)
        {
            case ColorType.red:
                return Color.red;
            case ColorType.gray:
                return Color.gray;
            default:
                return Color.green;
        }
    }
}
