/*
 * World-boss messages: an empty quit request and a ranking with the caller's own row.
 */
namespace NetProtocol {
   public class QuitBossMapReq  {
   }

   public class WorldBossRankResp{
	public WordBossRankInfo[] rank_list;
	public WordBossRankInfo rank_me;
   }

}
