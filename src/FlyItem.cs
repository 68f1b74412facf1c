/*
 * Sets up a pooled icon that tweens from one object's position to another's. SetInfo reparents the
 * icon, places it on the source, aims the tween at the target converted into the parent's local
 * space, and picks its sprite and atlas. Disabling the icon returns it to the pool.
 */
using UnityEngine;

public class FlyItem : UIViewBase
{
    public TweenPosition nTp;
    public UISprite nSpr;
    public UISprite colorBg;

    public void SetInfo(GameObject FromObj ,GameObject toObj,string name,string colorString = "", GameObject parnet = null,bool isPlay = true, UIAtlas atlas = null)
    {
        // Reparenting keeps the world scale and changes localScale, so the old local scale is
        // saved here and restored after the move.
        Vector3 localScale = gameObject.transform.localScale;
        if (parnet == null)
        {
            gameObject.transform.parent = FromObj.transform.parent;
        }
        else 
        {
            gameObject.transform.parent = parnet.transform;
        }
        gameObject.transform.localScale = localScale;
        gameObject.transform.position = FromObj.gameObject.transform.position;

        nTp.from = gameObject.transform.localPosition;
        nTp.to = gameObject.transform.parent.InverseTransformPoint( toObj.transform.position);
        nSpr.spriteName = name;

        if (colorBg)
        {
            colorBg.spriteName = colorString;
        }

        if (null != atlas)
        {
            nSpr.atlas = atlas;
        }
        else
        {
            nSpr.atlas = Resources.Load(ResConfig.ITEM_ATLAS, typeof(UIAtlas)) as UIAtlas;
        }
        
        gameObject.SetActive(isPlay);
    }

    public void DesMySelf()
    {
        Pool.Recycle(gameObject, false);
    }

    void OnDisable()
    {
        DesMySelf();
    }
}
