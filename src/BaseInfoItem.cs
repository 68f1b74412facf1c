/*
 * Abstract UI row base: subclasses fill the name, honor and head widgets from an adventure record,
 * and GetTexture loads textures from the login texture folder.
 */
using UnityEngine;

public abstract class BaseInfoItem : MonoBehaviour
{
    public UILabel txtName;
    public UISprite imgHonor;
    public UITexture imgHead;

    public abstract void SetInfo(NetProtocol.AdventureInfo info);

    void Start()
    {
    }

    protected Texture GetTexture(string name)
    {
        Texture texture = Pool.GetPrefab("UI/Texture/Login/" + name) as Texture;
        return texture;
    }
}
