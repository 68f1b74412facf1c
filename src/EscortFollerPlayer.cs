/*
 * Keeps a follower object trailing its owner player on the path grid. Update destroys the follower
 * once the owner is gone, uninitialised or inactive, and pauses while the owner is dead. After a
 * 20-frame wait it asks the navigation agent to walk to the owner's node when the gap exceeds
 * startMoveDistance, and it teleports when the gap exceeds 20 grid units. When the scene is
 * initialised, the view is placed beside the hero if this player's config id matches the hero's.
 */
using UnityEngine;
using PrireLin.Managers;

public class EscortFollerPlayer : MonoBehaviour
{
    private bool IsMoving = false;
    public Vector2 MoveToPos;

    public float arrivalDistance = 2.5f;
    public float startMoveDistance = 5f;
    public float accelerationRate = 10f;
    private NavigationAgentComponent nac;
    private PlayerView view;
    /// <summary>
    /// Counts frames since the owner was last seen dead. Following waits until the count reaches
    /// 20, so a revived owner is followed only after that delay.
    /// </summary>
    private long count;
    private PlayerVO playerVO;
    void Awake()
    {
        view = GetComponent<PlayerView>();
        playerVO = GetComponent<PlayerVO>();
    }

    #region 入剧情后，把光效副本嵌在需要的具体角色上
    void OnEnable()
    {
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_INITED", _OnSceneLoaded);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_INITED", _OnSceneLoaded);
    }

    void _OnSceneLoaded(params object[] args)
    {
        if (playerVO != null && playerVO.playerInfo.id == PlayerManager.heroVO.ConfigID)
        {
            // Parenting to the hero first means a zero local position lands on the hero. Moving to
            // the hero's parent afterwards keeps that world position, because the parent setter
            // preserves it, and the scale is then reset to one.
            view.transform.parent = PlayerManager.heroVO.transform;
            view.transform.localPosition = Vector3.zero;
            view.transform.parent = PlayerManager.heroVO.transform.parent;
            view.transform.localScale = Vector3.one;
        }
    }
    #endregion

    void Update()
    {
        if (playerVO == null || playerVO.ownerPlayerVO == null)
        {
            Destroy(gameObject);
            return;
        }
        if (!playerVO.ownerPlayerVO.HasInited || !playerVO.ownerPlayerVO.playerView.gameObject.activeSelf)
        {
            Destroy(gameObject);
            return;
        }
        if(playerVO.ownerPlayerVO.isDead())
        {
            count = 0;
            return;
        }
        count++;
        if (count < 20)
        {
            return;
        }

        //自定义节点坐标
        Vector2 actorPos = MapSceneManager.PathGrid.GetNode(playerVO.ownerPlayerVO.transform.position);
        playerVO.curGridPos = MapSceneManager.PathGrid.GetNode(playerVO.transform.position);

        //AI位置，自己的走路逻辑控制
        if (null == nac)
        {
            nac = gameObject.AddComponent<NavigationAgentComponent>();
        }
        // Copies the public tuning fields onto the steering agent on every frame that it exists.
        if (nac.steeringAgent)
        {
            nac.steeringAgent.m_arrivalDistance = arrivalDistance;
            nac.steeringAgent.m_accelerationRate = accelerationRate;
        }

        // A walk already in progress is left alone.
        if (view.IsWalking(true))
        {
            return;
        }

        Vector2 aiPos = actorPos;
        float dis = Vector2.Distance(MapSceneManager.PathGrid.GetNode(transform.position), aiPos);
        // With startMoveDistance 5 and the owner 7 nodes away, a walk to the owner's node is
        // requested; at 3 nodes nothing happens. IsMoving is cleared first so Move always issues
        // the request.
        if (dis > startMoveDistance)
        {
            IsMoving = false;
            Move(actorPos);
        }
        //如果相距太远，直接随数跟随
        if (dis > 20)
        {
            transform.position = playerVO.ownerPlayerVO.transform.position;
            NavigationAgentComponent aiNav = view.GetComponent<NavigationAgentComponent>();
            if (null != aiNav)
            {
                aiNav.CancelActiveRequest();
            }
        }
    }

    private void Move(Vector2 playerCurrentPos)
    {
        if (!IsMoving)
        {
            IsMoving = true;
            MoveToPos = GetNextMovePos(playerCurrentPos);
            playerVO.toGridPos = MoveToPos;
            playerVO.curGridPos = MapSceneManager.PathGrid.GetNode(playerVO.transform.position);
            //AI游戏Navigation问题修改
            NavigationAgentComponent aiNav = view.GetComponent<NavigationAgentComponent>();
            if (null != aiNav)
            {
                aiNav.CancelActiveRequest();
                aiNav.MoveToNode(MoveToPos);
            }
        }
    }

    /// <summary>
    /// Returns its input unchanged, so the walk target is the owner's own node.
    /// </summary>
    public static Vector2 GetNextMovePos(Vector2 playerCurrentPos)
    {
        return playerCurrentPos;
    }
}
