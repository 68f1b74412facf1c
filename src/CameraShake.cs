/*
 * Shakes the main camera when a static flag is raised. The static CheckShake overloads set ToShake
 * when the local player is the releaser or the attacker; the attacker overload shakes at most once
 * every 5 server seconds. The component's Update then restarts the ShakeOrthographicSizeAndXY
 * coroutine and clears the flag. Each coroutine restores the camera values it captured when it
 * started.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;
using NetProtocol;
using Config;

public class CameraShake : MonoBehaviour {
    public static bool ToShake = false;

    /// <summary>
    /// Stored in server seconds and static, so it is shared by all instances; only the
    /// HurtList12403 overload reads or writes it.
    /// </summary>
    static long lastShakeTime = 0;
    private float duration = 0.5f;
    private float magnitude = 0.05f;

    public static void CheckShake(User12402 releaseUser)
    {
        if (releaseUser.user_id == PlayerManager.me.id && releaseUser.user_type == (int)PlayerData.PlayerType.Player)
        {
            ToShake = true;
        }
    }
    public static void CheckShake(HurtList12403 releaseUser)
    {
        if (releaseUser.attack_id == PlayerManager.me.id && releaseUser.attack_type == (int)PlayerData.PlayerType.Player)
        {
            // If the last shake was at 100 and it is now 104, the difference is 4 and there is no
            // shake; at 105 it shakes and stores 105.
            if (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - lastShakeTime >= 5)
            {
                lastShakeTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                ToShake = true;
            }
        }
    }

    private static bool IsBigSkill(long skillId)
    {
        // Takes the tens digit of the id: 12345 % 100 = 45, and 45 / 10 = 4, which counts as big.
        // A tens digit of 2 also counts.
        long type = skillId % 100 / 10;
        bool isbigSkill = type >= 4 || type == 2;
        return isbigSkill;
    }

    public static bool IsHurtTarget(GameSkill useskill)
    {
        if (useskill != null)
        {
            int target = useskill.skillcfg.target;
            // Skills whose target lies in the friendly range FRIEND..FRIEND_PET do not hurt; a
            // null skill also returns false.
            if (target >= ConfigGroup.SKILL_TARGET_FRIEND && target <= ConfigGroup.SKILL_TARGET_FRIEND_PET)
            { 
                return false;
            }
            return true;
        }
        return false;
    }

    public void Update()
    {
        if (ToShake)
        {
            // Stops any shake in progress so that only one coroutine moves the camera at a time.
            StopAllCoroutines();
            StartCoroutine("ShakeOrthographicSizeAndXY");
            ToShake = false;
        }
    }

    IEnumerator Shake()
    {
        float elapsed = 0.0f;

        Vector3 originalCamPos = Camera.main.transform.position;

        while (elapsed < duration)
        {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // Gives full strength for the first 75% of the duration, then falls linearly to 0. At
            // 87.5% done, 4 × 0.875 − 3 = 0.5, so the damper is 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }

        // Puts the camera back at the position captured before the loop.
        Camera.main.transform.position = originalCamPos;
    }

    // maybe use orthographic size to shake the view (pseudo-zoom)
    IEnumerator ShakeOrthographicSize()
    {
        float orthDuration = 0.1f;

        float originalSize = Camera.main.orthographicSize;

        float elapsed = 0.0f;

        while (elapsed < orthDuration)
        {
            elapsed += Time.deltaTime;

            float x = Random.value * 2.0f - 1.0f;
            // The size jitters by at most ±0.009 around the original value.
            Camera.main.orthographicSize = originalSize + x * 0.009f;


            yield return null;
        }

        Camera.main.orthographicSize = originalSize;
    }

    IEnumerator ShakeOrthographicSizeAndXY()
    {
        float orthDuration = 0.2f;

        float originalSize = Camera.main.orthographicSize;

        float elapsed = 0.0f;

        Vector3 originalCamPos = Camera.main.transform.position;

        while (elapsed < orthDuration)
        {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / orthDuration;
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            float x = Random.value * 2.0f - 1.0f;
            // The same random x drives both the size jitter and the horizontal offset.
            Camera.main.orthographicSize = originalSize + x * 0.009f;


            // map value to [-1, 1]
            float y = Random.value * 2.0f - 1.0f;
            float positionX = x * magnitude * damper;
            float positionY = y * magnitude * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + positionX, originalCamPos.y + positionY, originalCamPos.z);

            yield return null;
        }

        Camera.main.orthographicSize = originalSize;
        // Both the size and the position are restored to the values captured at the start.
        Camera.main.transform.position = originalCamPos;
    }
}
