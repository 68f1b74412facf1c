/*
 * Snaps an avatar to a server-given grid cell on one tick, then removes itself. The avatar is
 * looked up by id and type; if it is not found, nothing happens. Otherwise, any current move and
 * navigation request is cancelled, both its current and destination grid positions are set to the
 * cell, and its view is placed at the cell centre.
 */
using UnityEngine;
using PrireLin.Interfaces;

//客户端移动的过程中出现反作弊的情况，客户端需等移动速度将玩家的位置同步到服务器位置上
public class TransferPlayerSkillAction : ITickObject
{
    private long playerID;
    private int playerType;
    private int posX;
    private int posY;
    public TransferPlayerSkillAction(long id,int type, int tx, int ty)
    {
        this.playerID = id;
        this.playerType = type;
        this.posX = tx;
        this.posY = ty;
    }

    public void Update()
    {
        PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);
        MapAvatarData data = ManagerTemplate<MapSceneManager>.instance.getAvatarData(playerID, (PlayerData.PlayerType)playerType);
        if (data != null)
        {
            PlayerMoveController moveController = data.PlayerView.GetComponent<PlayerMoveController>();
            if (moveController != null) moveController.CancelCurMove();
            NavigationAgentComponent navAgent = data.PlayerView.GetComponent<NavigationAgentComponent>();
            if (navAgent != null) navAgent.CancelActiveRequest();
            PlayerVO vo = data.PlayerVO;
            // Setting curGridPos and toGridPos together leaves no movement target that differs
            // from the new cell.
            vo.curGridPos = vo.toGridPos=new Vector2(posX, posY);
            data.AvatarView.transform.position = MapSceneManager.PathGrid.GetCellCenter(posX, posY);
            // The current move is cancelled both before and after the position change.
            if (moveController != null)  moveController.CancelCurMove();
        }
    }

}
