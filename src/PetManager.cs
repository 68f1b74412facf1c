/*
 * Keeps track of pet avatars on the map from server protocol messages. Pets are stored as
 * Mount-type avatars in MapAvatarManager and as PlayerVOs in petInfoDict, keyed by pet id. Enter
 * messages that arrive before the scene is loaded are buffered in enterPetInfoDict and created on
 * SCENE_INITED. Walk messages either snap a pet to a cell or give it a new destination. The pet
 * whose id equals the hero's player id is treated as the player's own: it is cached in
 * petAvatarData and gets a MyPetManager component, and skill results for the pet skill are sent on
 * to that component.
 */
using UnityEngine;
using PrireLin.Managers;
using System.Collections.Generic;

public class PetManager : ManagerTemplate<PetManager>
{
    public Dictionary<long, PlayerVO> petInfoDict = new Dictionary<long, PlayerVO>();

    /// <summary>
    /// Pending enter messages, kept until SCENE_INITED. A later message for the same pet overwrites
    /// the earlier one, and a delete message for that pet removes it.
    /// </summary>
    public Dictionary<long, NetProtocol.PetInfo> enterPetInfoDict = new Dictionary<long, NetProtocol.PetInfo>();
    
    Config.PetDataTbl _petTbl;
    
    public MapAvatarData petAvatarData;//我的宠物
    MyPetManager myPetManage;
    public MyPetManager MyPetManager { get { return myPetManage; } }

    public int lostTimes;

    long LastMoveTime;


    public PlayerVO getMyPetTargetVo()
    {
        if (null != myPetManage)
            return myPetManage.selectedTargetVO;
        else
            return null;
    }

    public void cleanMyPetTarget()
    {
        if (null != myPetManage)
            myPetManage.selectedTarget = null;
    }

    protected override void OnInit()
    {
        ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.UseSkillResp, _OnUseSkillComplete);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.MapPetSynResp, OnMapPetSynResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.MapPetWalkResp, OnMapPetWalkResp);

		_petTbl = ConfigDataManage.getInstance().PetDataTbl;

        EventManager.instance.AddEventListener(EventManager.instance, GameEvent.SCENE_INITED, OnSeneEntered);
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.UseSkillResp, _OnUseSkillComplete);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.MapPetSynResp, OnMapPetSynResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.MapPetWalkResp, OnMapPetWalkResp);
        
        EventManager.instance.RemoveEventListener(EventManager.instance, GameEvent.SCENE_INITED, OnSeneEntered);
        base.OnDispose();
    }

    /// <summary>
    /// Builds every buffered pet once the scene exists, then empties the buffer so nothing is
    /// created twice.
    /// </summary>
    void OnSeneEntered(params object[] args)
    {
        foreach (NetProtocol.PetInfo info in enterPetInfoDict.Values)
        {
            createPet(info);
        }
        enterPetInfoDict.Clear();
    }
    
    public void reset()
    {
        petInfoDict.Clear();
        enterPetInfoDict.Clear();
    }

    private void _OnUseSkillComplete(params object[] args)
    {
        // Only a zero first argument is handled. args[1] holds the response, and only the pet
        // skill used by the player's own pet is forwarded. The component is fetched from the view
        // each time instead of using the cached myPetManage.
        if ((int)args[0] == 0)
        {
            //返回使用技能结果
            NetProtocol.UseSkillResp skillInfo = args[1] as NetProtocol.UseSkillResp;

            if (skillInfo.skill_id != MyPetManager.PETSKILLID)
                return;

            if (petAvatarData != null && skillInfo.user_id == petAvatarData.PlayerVO.playerID)
            {
                petAvatarData.PlayerView.GetComponent<MyPetManager>().FightResp(skillInfo);
            }
        }
    }
    
    void OnMapPetWalkResp(params object[] args)
    {
        NetProtocol.MapPetWalkResp info = args[1] as NetProtocol.MapPetWalkResp;
        MapAvatarData data = getAvatarData(info.pet_id);
        if (data == null)
        {
            return;
        }
        // Mode 2 is a snap: the logical cell and the transform are both set at once, and the
        // destination is set to the current cell so no walk follows. Any other mode is stored in
        // IsMoveStop and only sets the target cell.
        if (info.mode == 2)
        {
            data.PlayerVO.curGridPos = new Vector2(info.pos_x, info.pos_y);
            Vector3 pos = MapSceneManager.PathGrid.GetCellCenter(info.pos_x, info.pos_y);
            data.AvatarView.transform.position = pos;
            data.PlayerVO.toGridPos = data.PlayerVO.curGridPos;
        }
        else
        {
            data.PlayerVO.IsMoveStop = info.mode;
            data.PlayerVO.toGridPos = new Vector2(info.pos_x, info.pos_y);
        }
    }

    void OnMapPetSynResp(params object[] args)
    {
        NetProtocol.MapPetSynResp info = args[1] as NetProtocol.MapPetSynResp;
        if (info.pet_enter_infos.Length > 0)
        {
            foreach (NetProtocol.PetInfo petInfo in info.pet_enter_infos)
            {
                // While the scene is unloaded, enter data is only buffered. OnSeneEntered creates
                // those pets later.
                if (!MapSceneManager.IsSceneLoaded)
                {
                    enterPetInfoDict[petInfo.pet_id] = petInfo;
                    continue;
                }
                MapAvatarData data = getAvatarData(petInfo.pet_id);
                // An avatar that already exists for this id is recycled and its dictionary entry
                // removed before the pet is rebuilt, so one id never has two avatars on the map.
                if (data != null)
                {
                    ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(data, false);
                    if (petInfoDict.ContainsKey(petInfo.pet_id))
                        petInfoDict.Remove(petInfo.pet_id);
                }
                createPet(petInfo);
            }
        }
        if (info.del_pet_ids.Length > 0)
        {
            foreach (long petId in info.del_pet_ids)
            {
                // A pet deleted before the scene loads is taken out of the buffer, so it is never
                // created.
                if (enterPetInfoDict.ContainsKey(petId))
                    enterPetInfoDict.Remove(petId);
                MapAvatarData data = getAvatarData(petId);
                if (data != null)
                {
                    if (petInfoDict.ContainsKey(petId))
                        petInfoDict.Remove(petId);
                    // A dead pet is only removed from petInfoDict and is not recycled here. The
                    // own-pet reference is cleared only when a live avatar is recycled.
                    if (!data.PlayerVO.isDead())
                    {
                        ManagerTemplate<MapAvatarManager>.instance.RecycleAvatar(data, false);
                        if (petId == PlayerManager.heroVO.playerID)
                        {
                            petAvatarData = null;
                        }
                    }
                }
            }
        }
        
    }

    MapAvatarData createPet(NetProtocol.PetInfo info)
    {
        string resourcesId = PlayerData.PlayerType.Mount.ToString();
        // Pulls a pooled map-player view under the Mount type name. InitData fills the VO from the
        // server info before the avatar is registered with MapAvatarManager.
        GameObject playerObj = Pool.Get(resourcesId, ResConfig.MAP_PLAYER_VIEW);
        playerObj.name = resourcesId;
        PlayerVO playerVO = playerObj.GetComponent<PlayerVO>();
        playerVO.InitData(info);
        MapAvatarData newData = MapAvatarData.CreateAvatarData(playerVO, playerObj);
        ManagerTemplate<MapAvatarManager>.instance.addAvatarData(newData);
        if (petInfoDict.ContainsKey(info.pet_id))
            petInfoDict[info.pet_id] = newData.PlayerVO;
        else
            petInfoDict.Add(info.pet_id, newData.PlayerVO);
        // The pet whose id matches the hero's player id becomes the player's pet. Its MyPetManager
        // component is reused if present and added otherwise, so createPet can run again on the
        // same view.
        if (info.pet_id == PlayerManager.heroVO.playerID)
        {
            petAvatarData = newData;
            myPetManage = newData.AvatarView.GetComponent<MyPetManager>();
            if (myPetManage == null)
            {
                myPetManage = newData.AvatarView.AddComponent<MyPetManager>();
            }
        }
        return newData;
    }
    
    public MapAvatarData getAvatarData(long id)
    {
        return ManagerTemplate<MapAvatarManager>.instance.getAvatarData(id, PlayerData.PlayerType.Mount);
    }

    public Config.PetData GetPetData(int PetDocID) {
        Config.PetData petData = _petTbl.data.Find(e => e.petDocId == PetDocID);
        return petData;
    }

    public Config.PetData GetPetData() {
        // Returns the first row of the pet table. An empty table throws.
        Config.PetData petData = _petTbl.data[0];
        return petData;
    }

    public bool IsMyPet(PlayerVO pet) {
        if (!IsPet(pet)) {
            return false;
        }
        if (petAvatarData == null) {
            return false;
        }
        // Reference comparison: true only for the exact VO object held by the player's pet avatar.
        return pet == petAvatarData.PlayerVO;
    }

    public bool IsMyPet(long id, PlayerData.PlayerType type) {
        // An id match counts only for Mount-type entries, so a player with the same numeric id is
        // never taken for the pet.
        if (type != PlayerData.PlayerType.Mount) {
            return false;
        }
        if (petAvatarData == null) {
            return false;
        }
        if (petAvatarData.PlayerVO == null) {
            return false;
        }
        return id == petAvatarData.PlayerVO.playerID;
    }

    public static bool IsPet(PlayerVO pet) {
        if (pet == null) {
            return false;
        }
        return pet.type == PlayerData.PlayerType.Mount;
    }
}
