/*
 * Shakes its GameObject around the position it had when Start ran, for 0.2 s with a peak offset of
 * 0.01 on x and y. The shake stays at full strength for the first 75% of the time and then fades
 * linearly, and the exact start position is restored at the end. CheckShake decides whether a hurt
 * packet should shake: only hits by the local player that CameraShake.IsHurtTarget accepts for the
 * skill.
 */
using UnityEngine;
using System.Collections;

internal class TargetShake : MonoBehaviour{

    private float duration = .2f;
    private float magnitude = .01f;
    public void Start()
    {
        StopAllCoroutines();
        StartCoroutine("Shake");
    }

    IEnumerator Shake()
    {
        float elapsed = 0.0f;
        Vector3 originalCamPos = this.gameObject.transform.position;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // The damper is 1 until 75% of the time has passed and then falls to 0; at 87.5%,
            // 4·0.875−3 = 0.5, so the damper is 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            float x = UnityEngine.Random.value * 2.0f - 1.0f;
            float y = UnityEngine.Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            this.gameObject.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }
        // Restores the captured position exactly, so random offsets never add up.
        this.gameObject.transform.position = originalCamPos;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Only attacks whose attacker is the local player with attack_type Player can shake.
    /// </summary>
    public static bool CheckShake(NetProtocol.HurtList12403 releaseUser)
    {
        //如果是自己对怪使用技能
        if (releaseUser.attack_id == PlayerManager.me.id && releaseUser.attack_type == (int)PlayerData.PlayerType.Player)
        {
            GameSkill skill = ManagerTemplate<SkillManager>.instance.GetSkillInfo(releaseUser.skill_id);
            if (CameraShake.IsHurtTarget(skill)) return true;
     
        }
        return false;
    }
}
