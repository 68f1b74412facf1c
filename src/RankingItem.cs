using UnityEngine;
using NetProtocol;

/// <summary>
/// Renders one ranking row from a PkKingRank: ranks 1 to 3 show a medal sprite instead of a number,
/// and the VIP sprite name is built from the VIP level.
/// </summary>
public class RankingItem : MonoBehaviour {

    public UISprite rankingSprite;
    public UISprite vipLevel;
    public UILabel rankingNumLabel;
    public UILabel playerName;
    public UILabel totalPoint;
    public UILabel LevelLabel;
    public UILabel RewardLabel;

    public void Awake()
    {
	}

    public void SetInfo(PkKingRank rank)
    {
        // The medal sprite is hidden first, so a reused row that previously held a top-three rank
        // does not keep its medal.
        rankingSprite.gameObject.SetActive(false);
        if (rank.rank <= 3)
        {
            rankingNumLabel.text = string.Empty;
            rankingSprite.gameObject.SetActive(true);
            switch (rank.rank)
            {
                case 1:
                    rankingSprite.spriteName = "JJ_1st";
                    break;
                case 2:
                    rankingSprite.spriteName = "JJ_2nd";
                    break;
                case 3:
                    rankingSprite.spriteName = "JJ_3rd";
                    break;
            }
        }
        else
            rankingNumLabel.text = rank.rank.ToString();

        playerName.text = rank.name;

        // For VIP level 5 the sprite name is V5.
        vipLevel.spriteName = "V" + rank.vip;
        totalPoint.text = rank.point.ToString();
        LevelLabel.text = rank.level.ToString();
        RewardLabel.text = rank.reward.ToString();

	}
}
