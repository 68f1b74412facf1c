/*
 * One row of card slots in a scrolling collection. SetData lays out a row's cards by position,
 * while UpdateCardNum and RefreshData change only the slots whose cardId matches.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;

public class CollectionScrollView : MonoBehaviour {

	public List<CardItem> mListCardItem = new List<CardItem>();

	/// <summary>
	/// update card item in a row
	/// </summary>
	/// <param name="arrayList"></param>
	public void SetData(CfgPlayerCard[] arrayList)
	{
		//item num
		int itemNum = mListCardItem.Count;

		for (int i = 0; i < itemNum; i++)
		{
			CardItem cardItem = mListCardItem[i];

			// Slot i shows card i, and extra slots or null entries are hidden, so a row of 3 cards
			// in 4 slots hides the fourth.
			if (i < arrayList.Length && arrayList[i] != null)
			{
				cardItem.gameObject.SetActive(true);
				cardItem.SetInfo(arrayList[i]);
			}
			else
			{
				mListCardItem[i].gameObject.SetActive(false);
			}
		}
	}

    public void UpdateCardNum(int cardId)
    {
        CardItem cardInfo = null;

        for (int i = 0; i < mListCardItem.Count; i++)
        {
            cardInfo = mListCardItem[i];
            if (cardInfo.cardId == cardId)
            {
                // Every slot holding this card gets its current count from ItemManager.
                int num = ItemManager.instance.SpecifyItemCount(cardId);
                cardInfo.UpdateCardNum(num);
            }
        }
    }

	/// <summary>
	/// update one card item in a row
	/// </summary>
	/// <param name="cardId"></param>
	public void RefreshData(int cardId)
	{
		// An inactive row skips the refresh, and a card that CardManager does not find leaves its
		// slot as it was.
		if (!gameObject.activeInHierarchy) return;

		//item num
		int itemNum = mListCardItem.Count;

		for (int i = 0; i < itemNum; i++)
		{
			CardItem card = mListCardItem[i];

			if (card.cardId == cardId)
			{
				CfgPlayerCard cfg = CardManager.instance.GetCardById(cardId);
                
                if (cfg != null)
                {
                    card.SetInfo(cfg);
                }
			}
		}
	}
}
