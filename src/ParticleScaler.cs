using UnityEngine;

public class ParticleScaler : MonoBehaviour 
{
    private ParticleSystem ps;
    public float ScalerValue = 0.5f;
    // The old values.
    private float startSize;
    private float gravityModifier;
    private float startSpeed;

    // Use this for initialization.
    void Awake() 
    {
		ps = GetComponent<ParticleSystem>();

		if(ps == null)
		{
			JZLog.LogError(name + " cannot find particle system");
			return;
		}

		// The original values are captured once, so each SetScale multiplies from them. For
		// example, 0.5 and then 1 gives back the original size.
		startSize = ps.startSize;
		gravityModifier = ps.gravityModifier;
		startSpeed = ps.startSpeed;

        // Apply the configured scale.
        SetScale(ScalerValue);
    }

    /// <summary>
    /// Sets the particles scale to the specified value.
    /// </summary>
    /// <param name="scale">Scale.</param>
    public void SetScale(float scale)
    {
		// Without a particle system Awake stored nothing, so there is nothing to scale.
		if(ps == null)
		{
			return;
		}

		ps.startSize = startSize * scale;
		ps.gravityModifier = gravityModifier * scale;
		ps.startSpeed = startSpeed * scale;
    }

    /// <summary>
    /// Resets the to the original scale.
    /// </summary>
    public void ResetScale()
    {
        SetScale(1f);
    }
}
