/*
 * String constants that name card-panel notifications; each constant's value is the same as its
 * own name.
 */
using UnityEngine;

public class CardNotes
{
	public const string FILL_CARD_COLLECT_PANEL =  "FILL_CARD_COLLECT_PANEL";
	public const string OPEN_CARD_ACTIVATE_PANEL = "OPEN_CARD_ACTIVATE_PANEL";
	public const string OPEN_CARD_PANEL = "OPEN_CARD_PANEL";
	public const string OPEN_CARD_CHAPTER_DETIAL_PABEL = "OPEN_CARD_CHAPTER_DETIAL_PABEL";
    public const string LEVEL_UP_CARD = "LEVEL_UP_CARD";

	public CardNotes()
	{
	}
}
