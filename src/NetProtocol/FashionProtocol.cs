namespace NetProtocol
{
    public class DressFashionReq {
        public int id;
    }

    public class FashionActiveReq {
        public int id;
        /// <summary>
        /// way and cost_way choose the activation and payment method; day sets the duration.
        /// </summary>
        public byte way;
        public int day;
        public byte cost_way;
    }

    public class FashionHiddenReq {
        /// <summary>
        /// 1 hides the costume and 2 shows it; 0 is not a defined state.
        /// </summary>
        public byte hidden_status;  //暗藏状态：1 暗藏 2 展示
    }

    /**
    * FashionInfo 请求具体完成的时间
    **/
    public class FashionInfoReq {
    }

    public class FashionHiddenResp {
        public byte hidden_status;  //暗藏状态：1 暗藏 2 展示
    }

    //时装信息
    public class FashionInfo {
        public int id;      //时装ID
        public byte status;        //状态 0：未拥有，1：已拥有
        public byte is_cond_time_status;//是否满足限时激活条件  0,1
        public byte is_cond_forever_status;//是否满足永久激活条件 0,1
        /// <summary>
        /// 0 means permanent and 1 means temporary, so last_time matters only for temporary
        /// costumes.
        /// </summary>
        public byte time_status;    //激活类型 0 永久，1 临时
        public int last_time;      //剩余时间
        public byte is_dress;      //是否穿着  0未装备，1穿着
        /// <summary>
        /// Costume slot type is 1 for hat and 2 for wings.
        /// </summary>
        public byte type; //时装类型（1 帽子，2 翅膀）
    }

    public class FashionInfoResp {
        public int power;  //当前总战力
        public short login_days;   //累计登录天数
        public PlayerChangeInt64[] attrs;  //属性
        public FashionInfo[] fashion_info; //时装属性
    }
}
