/*
 * Shows one card combination. SetInfo reads cfg and shows its title, the bonus text for the
 * player's career and one slot per required card. Each slot is masked unless the player owns that
 * card at or above the required star. The outcome styles the activate button and comes back as a
 * status code. A later click sends the activation request only if the last SetInfo left
 * canActivate true. cfg and cardItems must be assigned before SetInfo runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Config;
using NetProtocol;
using PrireLin.Managers;

public class CombineItem : MonoBehaviour {

	public UISprite ActivateBtnSprite;
	public UILabel ButtonLabel;
	public UILabel ActivateBtnLabel;
	public UILabel CombineName;
	public UILabel PopertyLabel;
	public UIButton ActivateBtn;
	public GameObject HasActivate;
	public UIGrid CardList;
	public CardItem CardItem;

	public CfgPlayerCardCombination cfg;
	public List<CardItem> cardItems;

	//show gray the BackColor
	public Color32 GrayColor = new Color32(0, 0, 0, 255);
	//show white the frontColor
	public Color32 WhiteColor = new Color32(255, 255, 255, 255);

	public bool canActivate = false;
	public int chapterId;

	void Awake()
	{
        Pool.GetComponent<UIEventListener>(ActivateBtn).onClick = OnClickActivateBtn;
	}

	void OnClickActivateBtn(GameObject go)
	{
        // canActivate comes from the last SetInfo. The request carries cfg.combinationId under the
        // protocol id held in proId.
        if (canActivate)
        {
            int proId = 25003;
            NetProtocol.ActiveCombinationReq req = new NetProtocol.ActiveCombinationReq();

            req.combination_id = cfg.combinationId;
            ProtocolManager.Send(proId, req);
        }
	}

	public int SetInfo()
	{
        // Return codes: 100 when cfg is null, 1 when any card is short, 0 when every card
        // qualifies but the combination is not yet activated, and 2 when every card qualifies and
        // it is already activated.
        int result = 100;

		if (null != cfg)
		{
			canActivate = true;
			CombineName.text = cfg.title.ToString();
			string powerStr = string.Empty;

			for (int i = 0; i < cfg.effectAttr.Count; i++)
			{
				// Only effect entries for the player's career add text. A property named N with
				// value 50 adds "N+50" followed by spacing.
				if (cfg.effectAttr[i].career == PlayerManager.instance.player.career)
				{
					for (int j = 0; j < cfg.effectAttr[i].addAttr.add.Count; j++)
					{
						string name = CardManager.instance.GetPropertyName(cfg.effectAttr[i].addAttr.add[j].propertyType);
						powerStr += name + "+" + cfg.effectAttr[i].addAttr.add[j].propertyValue + "        ";
					}
				}
			}

			// The bracketed hex prefix is an NGUI color tag for the whole bonus text. One color is
			// used when combination_ids holds this combination, another otherwise.
			string cardColorStr = "[a3bed1]";

			if (CardManager.instance.combination_ids.Contains(cfg.combinationId))
			{
				cardColorStr = "[44fd6c]";
				HasActivate.gameObject.SetActive(true);
				ActivateBtn.gameObject.SetActive(false);
			}
			else
			{
				cardColorStr = "[a3bed1]";
				HasActivate.gameObject.SetActive(false);
				ActivateBtn.gameObject.SetActive(true);
			}

			PopertyLabel.text = cardColorStr + powerStr.ToString();

			// Every slot is hidden first, then one slot is filled per combination card, so
			// cardItems needs at least cfg.combination.Count entries.
			for (int k = 0; k < cardItems.Count; k++)
			{
				cardItems[k].gameObject.SetActive(false);
			}

			for (int j = 0; j < cfg.combination.Count; j++)
			{
				int star = cfg.combination[j].star;
				int itemStar = 0;

				cardItems[j].cardId = cfg.combination[j].cardId;

				CfgPlayerCard cardInfo = CardManager.instance.GetCardById(cfg.combination[j].cardId);
				if (null != cardInfo)
				{
					// Colors outside the listed cases leave the title sprite unchanged.
					switch (cardInfo.color)
					{
						//white
						case 0:
							cardItems[j].TitleSprite.spriteName = "T_yanse2";
							break;
						//green
						case 2:
							cardItems[j].TitleSprite.spriteName = "T_yanse3";
							break;
						//blue
						case 3:
							cardItems[j].TitleSprite.spriteName = "T_yanse1";
							break;
						//orange
						case 4:
							cardItems[j].TitleSprite.spriteName = "T_yanse6";
							break;
						//red
						case 5:
							cardItems[j].TitleSprite.spriteName = "T_yanse5";
							break;
						//orange
						case 6:
							cardItems[j].TitleSprite.spriteName = "T_yanse4";
							break;
					}
				}

				// A card missing from cardDic counts as star 0. For example, needing star 3 while
				// owning star 2 masks the slot and blocks activation.
				if (CardManager.instance.cardDic.ContainsKey(cfg.combination[j].cardId))
				{
					itemStar = CardManager.instance.cardDic[cfg.combination[j].cardId].star;
						
					if (itemStar >= star)
					{
						cardItems[j].cardMask.gameObject.SetActive(false);
					}
					else
					{
						canActivate = false;
						cardItems[j].cardMask.gameObject.SetActive(true);
					}
				}
				else
				{
					canActivate = false;
					cardItems[j].cardMask.gameObject.SetActive(true);
				}

				cardItems[j].SetCombinationCondition(itemStar, star);

                cardItems[j].cardIcon.spriteName = cfg.combination[j].cardId.ToString();
				cardItems[j].gameObject.SetActive(true);
			}

			if (canActivate)
			{
				ActivateBtn.GetComponent<BoxCollider>().enabled = true;
				ActivateBtn.enabled = true;
				ActivateBtnSprite.spriteName = "JJ_red_button";
				ActivateBtnLabel.myType = MyUILableManager.MyLableType.YellowButtonEnable;
				ButtonLabel.color = new Color32(254, 230, 196, 255);

                // HasActivate was set above from combination_ids, and it separates code 2 from
                // code 0.
                if (HasActivate.activeSelf == true)
                {
                    result = 2;
                }
                else
                {
                    result = 0;
                }
			}
			else
			{
				ActivateBtn.GetComponent<BoxCollider>().enabled = false;
				ActivateBtn.enabled = false;
				ActivateBtnSprite.spriteName = "JS_blue_1button";
				ActivateBtnLabel.myType = MyUILableManager.MyLableType.BlueButtonDisable;
				ButtonLabel.color = new Color32(198, 216, 254, 255);
                result = 1;
			}

            MyUILableManager.Instance.setLable(ActivateBtnLabel);
		}

        return result;
	}
}
