/*
 * Fills one ranking row from an ActivityRankInfo and, when its look button is clicked, requests
 * that player's details, but only for a row marked as a player with a nonzero id other than the
 * local player.
 */
using UnityEngine;

public class ActivityRankItem : MonoBehaviour {

    public UILabel no;
    public UILabel nName;
    public UILabel value;
    public UIButton lookBtn;
    public UISprite top3Img;

    private long playerId;
    private bool isPlayer;
    // Use this for initialization
    void Start () {
		Pool.GetComponent<UIEventListener>(lookBtn).onClick = CheckPlayer;
	}

	public void setInfo(ActivityRankInfo rankInfo, bool isPlayer,long playerId)
	{
        // Ranks up to 3 show a sprite named after the rank instead of the number label; rank 2,
        // for example, uses "PH_TB_2".
        no.gameObject.SetActive(rankInfo.No > 3);
        top3Img.gameObject.SetActive(rankInfo.No <= 3);
		no.text = rankInfo.No.ToString();
        top3Img.spriteName = "PH_TB_" + rankInfo.No;
		nName.text = rankInfo.Name;
		value.text = rankInfo.Value.ToString();
		this.isPlayer = isPlayer;
		this.playerId = playerId;
	}

	private void CheckPlayer(GameObject go)
	{
        if (isPlayer && playerId != 0)
        {
            // Clicking your own row sends no request.
            if (PlayerManager.me.id == playerId)
            {
                return;
            }
            PlayerManager.instance.ReqOtherPlayerInfo(playerId);
        }
    }

}
