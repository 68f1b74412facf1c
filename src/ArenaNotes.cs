/*
 * Holds the string keys for arena notifications and events, and each value equals its constant's
 * name. ArenaFightView listens for the three ARENA_FIGHT_* keys on ArenaManager through
 * EventManager. ArenaPagePVP and ArenaProxy send others as PureMVC notifications.
 */
using UnityEngine;

public class ArenaNotes {
	public const string ARENA_REF_PANEL = "ARENA_REF_PANEL";
	
	public const string ARENA_REQ_CHALLENGE = "ARENA_REQ_CHALLENGE";
	public const string ARENA_START_CHALLENGE = "ARENA_START_CHALLENGE";
	public const string ARENA_CHALLENGE_END = "ARENA_CHALLENGE_END";
	public const string ARENA_SKIP_CHALLENGE = "ARENA_SKIP_CHALLENGE";
	public const string ARENA_REQ_BUY_CHALLENGE_CHANCE = "ARENA_REQ_BUY_CHALLENGE_CHANCE";
	public const string ARENA_GET_FIGHT_TARGET_INFO = "ARENA_GET_FIGHT_TARGET_INFO";
	public const string ARENA_GET_CHALLENGE_REWARD = "ARENA_GET_CHALLENGE_REWARD";
	public const string ARENA_GET_RANK_REWARD = "ARENA_GET_RANK_REWARD";
	public const string ARENA_RANK_REWARD_TIME_UPDATE = "ARENA_RANK_REWARD_TIME_UPDATE";
	public const string ARENA_CHALLENGE_CHANCE_UPDATE = "ARENA_CHALLENGE_CHANCE_UPDATE";
	public const string ARENA_NEED_BUY_VIP = "ARENA_NEED_BUY_VIP";
	public const string ARENA_NEED_BUY_CHANCE = "ARENA_NEED_BUY_CHANCE";
	public const string ARENA_NEED_UP_VIP = "ARENA_NEED_UP_VIP";
	public const string ARENA_GET_FULL_CLASH_INFO = "ARENA_GET_FULL_CLASH_INFO";
	public const string GET_HISTORY_TOP_AWARD = "GET_HISTORY_TOP_AWARD";

	public const string ARENA_REF_REWARD_PANEL = "ARENA_REF_REWARD_PANEL";

	/// <summary>
	/// Senders and listeners refer to these constants rather than literals, so changing a value
	/// changes the key on both sides at once.
	/// </summary>
	public const string ARENA_FIGHT_STATUS_UPDATED = "ARENA_FIGHT_STATUS_UPDATED";

	public const string ARENA_FIGHT_TARGET_UPDATED = "ARENA_FIGHT_TARGET_UPDATED";

	public const string ARENA_FIGHT_RESULT_UPDATED = "ARENA_FIGHT_RESULT_UPDATED";
}
