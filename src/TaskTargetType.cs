/// <summary>
/// Kinds of task target (Config.TaskTarget.type, TaskInfo.target[].type). The values follow
/// TaskTargetData's parsing of the target's client text: 1-3 and 51 carry only a scene (monster,
/// NPC, drop, collect point), 4, 22 and 52 carry "{kind,target,scene}" (monster group, NPC
/// channel, chat chest), 53 is the escort path; TaskMediator opens the talk panel for type 2.
/// Dungeon and InsLevel are matched against the dungeon left, not parsed by TaskTargetData.
/// </summary>
public enum TaskTargetType
{
    Monster = 1,
    Npc = 2,
    Dropitem = 3,
    MonGroup = 4,
    Dungeon = 5,
    InsLevel = 6,
    Channel = 22,
    CollectPoint = 51,
    OpenChest = 52,
    Escort = 53
}
