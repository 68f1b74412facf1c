namespace NetProtocol
{
    /// <summary>
    /// An adventure entry. boss_info and player_info are nested and can be absent.
    /// </summary>
    public class AdventureInfo                                    //时空历险
    {
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public int time;
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the cfg_id.
        ///</summary>
        public int cfg_id;
        ///<summary>
        /// Gets or sets the reward_state.
        ///</summary>
        public byte reward_state;
        ///<summary>
        /// Gets or sets the boss_info.
        ///</summary>
        public BossInfo boss_info;
        ///<summary>
        /// Gets or sets the player_info.
        ///</summary>
        public AdventurePlayerInfo player_info;
    }
}


namespace NetProtocol
{
    public class AdventurePlayerInfo                              //时空历险
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the level.
        ///</summary>
        public short level;
        ///<summary>
        /// Gets or sets the sex.
        ///</summary>
        public short sex;
        ///<summary>
        /// Gets or sets the career.
        ///</summary>
        public short career;
        ///<summary>
        /// Gets or sets the vip.
        ///</summary>
        public byte vip;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Boss hp as ints. A max_hp of 0 makes a ratio divide by zero.
    /// </summary>
    public class BossInfo
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the cfg_boss_id.
        ///</summary>
        public long cfg_boss_id;
        ///<summary>
        /// Gets or sets the cur_hp.
        ///</summary>
        public int cur_hp;
        ///<summary>
        /// Gets or sets the max_hp.
        ///</summary>
        public int max_hp;
    }
}


namespace NetProtocol
{
    public class CursIndex                                        //[wheelitem]
    {
        ///<summary>
        /// Gets or sets the index.
        ///</summary>
        public byte index;
        ///<summary>
        /// Gets or sets the curs.
        ///</summary>
        public TypeNum[] curs;
    }
}


namespace NetProtocol
{
    public class DungeonDetailInfo
    {
        ///<summary>
        /// Gets or sets the dungeon_id.
        ///</summary>
        public int dungeon_id;
        ///<summary>
        /// Gets or sets the dungeon_type.
        ///</summary>
        public int dungeon_type;
        ///<summary>
        /// Gets or sets the daily_count.
        ///</summary>
        public byte daily_count;
        ///<summary>
        /// Gets or sets the accomplished.
        ///</summary>
        public byte accomplished;
    }
}


namespace NetProtocol
{
    public class DungeonLayer
    {
        ///<summary>
        /// Gets or sets the dungeon_id.
        ///</summary>
        public int dungeon_id;
        ///<summary>
        /// Gets or sets the layer.
        ///</summary>
        public byte layer;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public short time;
    }
}


namespace NetProtocol
{
    public class FirstPassAwardState
    {
        ///<summary>
        /// Gets or sets the dungeon.
        ///</summary>
        public int dungeon;
        ///<summary>
        /// Gets or sets the layer.
        ///</summary>
        public short layer;
        ///<summary>
        /// Gets or sets the is_award.
        ///</summary>
        public byte is_award;
    }
}


namespace NetProtocol
{
    public class GoodsIndex
    {
        ///<summary>
        /// Gets or sets the index.
        ///</summary>
        public byte index;
        ///<summary>
        /// Gets or sets the goods.
        ///</summary>
        public TeamBossGoods[] goods;
    }
}


namespace NetProtocol
{
    public class IdDamage                                         //个人伤害排名
    {
        ///<summary>
        /// Gets or sets the id.
        ///</summary>
        public long id;
        ///<summary>
        /// Gets or sets the damage.
        ///</summary>
        public int damage;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Per-dungeon layer progress. The times and extra_times counts are bytes.
    /// </summary>
    public class IdLayerTimes                                     //个人副本关卡信息
    {
        ///<summary>
        /// Gets or sets the dungeon_id.
        ///</summary>
        public int dungeon_id;
        ///<summary>
        /// Gets or sets the layer.
        ///</summary>
        public byte layer;
        ///<summary>
        /// Gets or sets the time.
        ///</summary>
        public short time;
        ///<summary>
        /// Gets or sets the times.
        ///</summary>
        public byte times;
        ///<summary>
        /// Gets or sets the extra_times.
        ///</summary>
        public byte extra_times;
    }
}


namespace NetProtocol
{
    public class IdResetTimes                                     //个人副本次数
    {
        ///<summary>
        /// Gets or sets the dungeon_id.
        ///</summary>
        public int dungeon_id;
        ///<summary>
        /// Gets or sets the reset_times.
        ///</summary>
        public byte reset_times;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Daily dungeon counters, each a byte and capped at 255.
    /// </summary>
    public class IdTimes                                          //个人副本次数
    {
        ///<summary>
        /// Gets or sets the dungeon_id.
        ///</summary>
        public int dungeon_id;
        ///<summary>
        /// Gets or sets the times.
        ///</summary>
        public byte times;
        ///<summary>
        /// Gets or sets the reset_times.
        ///</summary>
        public byte reset_times;
        ///<summary>
        /// Gets or sets the free_times.
        ///</summary>
        public byte free_times;
    }
}


namespace NetProtocol
{
    public class IdTimesKill
    {
        ///<summary>
        /// Gets or sets the dungeon_id.
        ///</summary>
        public int dungeon_id;
        ///<summary>
        /// Gets or sets the times.
        ///</summary>
        public byte times;
        ///<summary>
        /// Gets or sets the is_kill.
        ///</summary>
        public byte is_kill;
    }
}


namespace NetProtocol
{
    public class IndexTypeNum                                     //[wheel]
    {
        ///<summary>
        /// Gets or sets the index.
        ///</summary>
        public short index;
        ///<summary>
        /// Gets or sets the reward.
        ///</summary>
        public TypeNum[] reward;
    }
}


namespace NetProtocol
{
    public class LineInfo
    {
        ///<summary>
        /// Gets or sets the line.
        ///</summary>
        public short line;
        ///<summary>
        /// Gets or sets the player_count.
        ///</summary>
        public short player_count;
        ///<summary>
        /// Gets or sets the line_info.
        ///</summary>
        public byte line_info;
    }
}


namespace NetProtocol
{
    public class MainLineAward
    {
        ///<summary>
        /// Gets or sets the awards.
        ///</summary>
        public TypeNum[] awards;
    }
}


namespace NetProtocol
{
    public class MainLineAwardInfo
    {
        ///<summary>
        /// Gets or sets the chapter.
        ///</summary>
        public byte chapter;
        ///<summary>
        /// Gets or sets the award_state.
        ///</summary>
        public byte award_state;
    }
}


namespace NetProtocol
{
    public class MainLineChapterInfo
    {
        ///<summary>
        /// Gets or sets the chapter.
        ///</summary>
        public byte chapter;
        ///<summary>
        /// Gets or sets the dungeon_layers.
        ///</summary>
        public DungeonLayer[] dungeon_layers;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Monster progress toward a sum. A sum of 0 makes a ratio divide by zero.
    /// </summary>
    public class MonProgreeInfo                                   //[monsterinfo]
    {
        ///<summary>
        /// Gets or sets the mon_doc_id.
        ///</summary>
        public int mon_doc_id;
        ///<summary>
        /// Gets or sets the sum.
        ///</summary>
        public short sum;
        ///<summary>
        /// Gets or sets the progress.
        ///</summary>
        public short progress;
    }
}


namespace NetProtocol
{
    public class OutdoorLineInfo
    {
        ///<summary>
        /// Gets or sets the chapter.
        ///</summary>
        public short chapter;
        ///<summary>
        /// Gets or sets the lines.
        ///</summary>
        public LineInfo[] lines;
    }
}


namespace NetProtocol
{
    /// <summary>
    /// Paging data. The page numbers are bytes, so at most 255 pages.
    /// </summary>
    public class PageInfo
    {
        ///<summary>
        /// Gets or sets the cur_page.
        ///</summary>
        public byte cur_page;
        ///<summary>
        /// Gets or sets the total_page.
        ///</summary>
        public byte total_page;
        ///<summary>
        /// Gets or sets the rows.
        ///</summary>
        public byte rows;
    }
}


namespace NetProtocol
{
    public class TeamBossBest
    {
        ///<summary>
        /// Gets or sets the score.
        ///</summary>
        public int score;
        ///<summary>
        /// Gets or sets the name.
        ///</summary>
        public string name;
    }
}
