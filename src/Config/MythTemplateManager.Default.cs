namespace Config
{
	public static partial class MythTemplateManager
	{
		/// <summary>
		/// The 2-suffixed members repeat the first eight kinds at values 8 to 15, so the second set
		/// is the first value plus 8.
		/// </summary>
		public enum MachineType
		{
			/// <summary>
			/// 普通投币
			/// </summary>
			Normal = 0,
			/// <summary>
			/// 绑定投币
			/// </summary>
			Bind = 1,
			/// <summary>
			/// 普通包月
			/// </summary>
			NormalMonth = 2,
			/// <summary>
			/// 高级包月
			/// </summary>
			SeniorMonth = 3,
			/// <summary>
			/// 银币
			/// </summary>
			Coin = 4,
			/// <summary>
			/// 积分
			/// </summary>
			Credit = 5,
			/// <summary>
			/// 礼卷
			/// </summary>
			Gift = 6,
			/// <summary>
			/// 百花币
			/// </summary>
			Lily = 7,
			/// <summary>
			/// 普通投币2
			/// </summary>
			Normal2 = 8,
			/// <summary>
			/// 绑定投币2
			/// </summary>
			Bind2 = 9,
			/// <summary>
			/// 普通包月2
			/// </summary>
			NormalMonth2 = 10,
			/// <summary>
			/// 高级包月2
			/// </summary>
			SeniorMonth2 = 11,
			/// <summary>
			/// 银币2
			/// </summary>
			Coin2 = 12,
			/// <summary>
			/// 积分2
			/// </summary>
			Credit2 = 13,
			/// <summary>
			/// 礼卷2
			/// </summary>
			Gift2 = 14,
			/// <summary>
			/// 百花币2
			/// </summary>
			Lily2 = 15,
		}
		
	}
	
}
