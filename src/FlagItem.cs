/*
 * Map flag object that shows a flag from server data: UpdateInfo loads the NPC config named by the
 * flag, plays that NPC's animation on the body and sets the name label.
 */
using UnityEngine;
using Config;

public class FlagItem : MonoBehaviour, IMapDepth {
    public UILabel txtName;
    public UILabel txtOwner;
    public tk2dSprite body;
    NetProtocol.FlagInfo flagData = null;
	// Use this for initialization
	void Start () {
	
	}

    public DepthData setDepth(DepthData data)
    {

        // Only the body sprite's z changes, and that is the same transform getTransform returns.
        body.gameObject.transform.position = new Vector3(body.gameObject.transform.position.x, body.gameObject.transform.position.y, data.AddPosz());
        return data;
    }

    public Transform getTransform()
    {
        return body.gameObject.transform;
    }

    public GameObject parentObj()
    {
        return gameObject;
    }

    public void UpdateInfo(NetProtocol.FlagInfo mapitem)
    {
        NpcTemplate d = ManagerTemplate<NpcManager>.instance.getNpcData(mapitem.flag_cfg_id);

        var prefab = Pool.GetPrefab("Animation/bignpc/s_" + d.npcRes + "_animation");
        var tkanim = body.gameObject.GetComponent<tk2dSpriteAnimator>();
        // Without a prefab the old animation library keeps playing, but the name is still set.
        if (prefab != null)
        {
            tkanim.Library = (prefab as GameObject).GetComponent<tk2dSpriteAnimation>();
            tkanim.Play();
        }

        txtName.text = d.npcName;
    }
}
