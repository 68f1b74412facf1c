using UnityEngine;

/// <summary>
/// The name/title/blood display above an avatar (PlayerHeader, MonsterHeader, NPCHeader,
/// PetHeader, EscortHeader), driven by PlayerView.
/// </summary>
public interface IAvatarHeader
{
    void InitHeader(PlayerVO data);
    void setPosition(Vector3 position);
    void UpdatePlayerName(string suffix);
    void UpdateTitleHeader();
    void UpdateBlood(bool force = false);
    void ResetHeader();
    void SetColor(Color color);
}
