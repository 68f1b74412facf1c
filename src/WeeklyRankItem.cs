/*
 * Fills one ranking row with rank, player name and recharge amount. Ranks 1 to 3 show a sprite
 * named from the rank and hide the numeric label. Every other rank shows the number.
 */
using NetProtocol;

public class WeeklyRankItem : UnityEngine.MonoBehaviour
{
	public UILabel nRankLabletxt,nPlayerNametxt,nPlayerRechargetxt;
	public UISprite nCard,rankSprite;
	
	public void SetInfo(WeekRankPlayerPower _resp)
	{
		string _color = "[EFE5CA]";
		string _color2 = "[EFE5CA]";
		if(_resp.rank<=3)
		{
			_color = "[FD9F1A]";
			_color2 = "[56EF12]";
		}
		
		if(_resp.rank>=1&&_resp.rank<=3)
		{
			// Rank 2, for example, selects sprite "PH_TB_2".
			rankSprite.spriteName = "PH_TB_" + _resp.rank;
			rankSprite.gameObject.SetActive(true);
			nRankLabletxt.gameObject.SetActive(false);
		}
		else
		{
			rankSprite.gameObject.SetActive(false);
			nRankLabletxt.text = _resp.rank.ToString();
			nRankLabletxt.gameObject.SetActive(true);
		}
		
		nPlayerNametxt.text = _resp.name.ToString();
		nPlayerRechargetxt.text = _resp.num.ToString();
	}
}
