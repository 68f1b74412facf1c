/*
 * Holds references to the team map view, the my-team view and the create-team panel, and every
 * method here has an empty body.
 */
using UnityEngine;
using NetProtocol;

public class DungeonTeamPanel : MonoBehaviour
{
    //团队列表管理
    public DungeonTeamMapView mDungeonTeamMapView;
    //队伍信息
    public DungeonMyTeamView mDungeonMyTeamView;
    //创建队伍管理
    public CreateTeamPanel mCreateTeamPanel;

    public void OpenCreatTeamPanel()
    {
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

}
