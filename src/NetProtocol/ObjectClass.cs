/*
 * Shared records: a type-and-count pair and one world-boss ranking row.
 */
namespace NetProtocol {
    public class TypeNum {
	public int type;
	public int num;
    }
    public class WordBossRankInfo {
	public short order;
	public long hurt ;
	public string nick_name;
    }
}
