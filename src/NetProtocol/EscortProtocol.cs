/*
 * Escort messages: daily escort slots and running cargos with their progress, plus requests to
 * open, refresh, start and commit them. Id widths differ: the daily slot id is short while
 * escort_id is int. CommitEscortReq sends id and progress as int, although EscortInfo stores
 * progress as a byte, so committed progress above 255 has no matching stored value.
 */
namespace NetProtocol {
        public class DailyEscortInfo {
                //精英等级为4
                //普通等级为1,2,3
                public byte type;
                public byte times;// 已使用次数	
                public short id;
                public short cargo_id;//镖车id
                public int escort_id;
        }

        public class EscortInfo {

                public short id;
                public int escort_id;
                public byte progress;
                public int time; // 目标时间
        }

        public class CommitEscortReq {
                public int id;
                public int progress;
        }

        public class OpenDailyEscortReq {
                public short id;
        }

        public class RefreshDailyEscortReq {     
                public short id;
                /// <summary>
                /// A byte flag rather than a bool, so any value from 0 to 255 can be sent.
                /// </summary>
                public byte is_onekey;
        } 

        public class StartDailyEscortReq {
                public short id;
                public int escort_id;
        }

        public class StartEscortReq {
                public int escort_id;
        }

        public class PlayerCargosResp {
                public EscortInfo[] cargos;
        }

        public class PlayerDailyEscortsResp {
                public DailyEscortInfo[] daily_escorts;
        }

        public class RefreshDailyEscortResp {
                public byte type;//刷新护送表示成功 0:失败，1:成功
                public int to;
        }
}
