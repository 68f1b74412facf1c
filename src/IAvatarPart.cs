using UnityEngine;

/// <summary>
/// One drawn part of an avatar (body, weapon, wing, mount; BasePart and its kinds), driven by
/// PlayerView, MonsterView and RoleReview.
/// </summary>
public interface IAvatarPart
{
    void InitPart(PlayerVO data);
    void InitMonsterPart(Config.MonData data);
    void UpdatePart(long configID, long fashionID = 0);
    void SetColor(Color color);
    void SetDepth(float posZ);
    void setPosition(Vector3 vector);
    void ResetPart();
    string AniResId();
    void SetActive(bool isShow);
}
