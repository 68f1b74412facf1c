/*
 * Shows a monster body for a given monster ID, creating the body part once and reusing it. A
 * repeated call with the same ID returns early. Switching to a new ID first releases the previous
 * resource count, and destroying the view releases the current one.
 */
using UnityEngine;
using Config;

public class MonsterView : MonoBehaviour {

    private long _monsterId;

    public Config.MonData data;
    public GameObject body;
    public PlayerAnimationContoller aniControl;
    private IAvatarPart avatarBodyPart;
    private string configId;

    /// <summary>
    /// 初始化装备视图
    /// </summary>
    /// <param name="monsterId">怪物ID</param>
	public void InitBodyView(long monsterId)
    {
        if (monsterId == _monsterId)
        {
            return;
        }

        _monsterId = monsterId;
        data = ManagerTemplate<MonsterManager>.instance.getMonsterByMonID(_monsterId);

        body.gameObject.SetActive(true);

        if (null == avatarBodyPart)
        {
            avatarBodyPart = PlayerViewFactory.CreatBodyPart(body, PlayerData.PlayerType.Monster);

        }
        else
        {
            disposeRes();
        }
        if (null != data)
        {
            // Remembered so disposeRes decrements the same resource key. If data is null, the
            // previous key is kept.
            configId = data.resourcesId.ToString();
            avatarBodyPart.InitMonsterPart(data);
        }

    }


    public void disposeRes()
    {
        ManagerTemplate<AniResManager>.instance.reduceCount(configId);
    }

    /// <summary>
    /// 当销毁时释放身上装备动画
    /// </summary>
    void OnDestroy()
    {
        disposeRes();
    }
}
