/*
 * Panel that shows a max-rank reward response: the previous and new best ranks, the reward, and
 * the change between them.
 */
using UnityEngine;

public class HistoryTopView : Panel {

		public UILabel TxtTopRank;
		public UILabel TxtCurRank;
		public UILabel TxtAwardCount;
		public UILabel RankUpCount;
		public UIButton BtnComfirm;
		public UIButton btnClose;
	 
		protected override void _Start ()
	{
		Pool.GetComponent<UIEventListener>(BtnComfirm).onClick = OnClickComfirm;
		// Close shares the confirm handler, so both only close this panel.
		Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickComfirm;
	}
	
	void OnClickComfirm(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel ("UI/Prefab/Arena/HistoryTopPanel", true);
	}
	
	public void SetData(NetProtocol.ClashMaxRankRewardResp data)
	{
		TxtTopRank.text = data.last_max_rank.ToString ();
		TxtCurRank.text = data.this_max_rank.ToString ();
		TxtAwardCount.text = data.reward.ToString ();
		// The change is last minus this; for example, a last best of 120 and a new best of 80 show
		// 40.
		RankUpCount.text = (data.last_max_rank - data.this_max_rank).ToString ();		 				
	}
}
