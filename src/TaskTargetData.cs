/*
 * Resolves a task target configuration into a scene id, a target id and, in one case, a type code,
 * picking the parsing rule by info.type; any type not listed leaves all three fields at 0.
 */
using System;
using Config;

public class TaskTargetData
{
    /// <summary>Target kinds by the NPC manager's names (the chat-countdown target is TaskTargetType.OpenChest).</summary>
    public enum TaskType { CHAT_WITH_SOMEONE = TaskTargetType.OpenChest }

    public int type;
    public int targetID;
    public int sceneId;
    public TaskTargetData(Config.TaskTarget info)
    {
        // Types 1, 2, 3 and 51 keep only a scene id in info.client, so a non-numeric client string
        // makes int.Parse throw.
        switch (info.type)
        {
            case 1:
            case 2:
            case 3:
            case 51:
                sceneId = int.Parse(info.client);
                break;
            case 53:
                {
                    // Uses the escort path currently in progress; without one it falls back to the
                    // first path entry of the escort config for info.id.
                    SingleEscortPathEnd path = ManagerTemplate<EscortManager>.instance.GetCurSingleEscortPath();
                    if (path == null)
                    {
                        CfgSingleEscort cfg = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg(info.id);
                        targetID = cfg.path[0].npc;
                        sceneId = cfg.path[0].scene;
                    }
                    else
                    {
                        targetID = path.npc;
                        sceneId = path.scene;
                    }
                }
                break;
            case 4:
            case 52:
            case 22:
                {
                    // Splitting on braces and commas turns "{1001,20}" into targetID 1001 and
                    // sceneId 20, and "{3,1001,20}" also sets type to 3. A single number is logged
                    // as an error and gets sceneId 0; an empty result makes ids[0] throw.
                    string[] ids = info.client.Split(new char[]{ '{', '}', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Length < 2)
                    {
                        targetID = int.Parse(ids[0]);
                        sceneId = 0;
                        JZLog.LogError("TaskTargetData Resolve Fail:" + info.client);
                    }
                    else if (ids.Length < 3)
                    {
                        targetID = int.Parse(ids[0]);
                        sceneId = int.Parse(ids[1]);
                    }
                    else
                    {
                        type = int.Parse(ids[0]);
                        targetID = int.Parse(ids[1]);
                        sceneId = int.Parse(ids[2]);
                    }
                }
                break;
        }
    }
}
