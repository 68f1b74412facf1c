/// <summary>Facing codes as the server sends them; the values are PlayerAniConifg.directionStatus'.</summary>
public static class Constant
{
    public enum CharacterFaceId
    {
        CHARACTER_FACE_RIGHT1 = (int)PlayerAniConifg.directionStatus.SOUTHEAST
    }
}
