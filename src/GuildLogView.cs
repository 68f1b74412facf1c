/*
 * Requests the guild event log when enabled and rebuilds the list of pooled log rows when
 * UpdateLogList is given the data. Each entry becomes a colour-tagged line that starts with its
 * formatted time and fills a log template taken from GuildManager by event type. Donation events
 * look up their donation config to supply the amount and reward values.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Patterns;

public class GuildLogView : Panel {
	public Transform ListObj;
	public UIGrid ListGrid;
	public UIScrollView ListScroll;

	protected override void _OnEnable() {
		Facade.Instance.SendNotification(GuildCommand.NAME, null, "GET_GUILD_EVENT_LOG");
	}

	public void UpdateLogList(List<GuildLogData> logList) {
		var items = ListObj.GetComponentsInChildren<LogItem>();
		
		// Returns every existing row to the pool before rebuilding, so the list never shows stale
		// rows.
		foreach (var log in items) {
			Pool.Recycle(log.gameObject, false);
		}

		// Reverses the caller's list in place, so rows are created in the opposite order from the
		// one received.
		logList.Reverse();
		var itemIndex = 0;
		foreach (var logData in logList) {
			CreateLogView(GetEventContent(logData.logData as NetProtocol.EventInfo), itemIndex);
			itemIndex ++;
		}
		ListGrid.Reposition();
		// The scroll view is reset only when 11 or more rows were created.
		if(itemIndex < 11){
			return;
		}
		ListScroll.ResetPosition();
	}
	
	private void CreateLogView(string content, int index) {
		var nItem = Pool.Get(ResConfig.GUILD_LOG_ITEM, ListObj).GetComponent<LogItem>();
		nItem.SetData(index, content);
	}
	
	private string GetEventContent(NetProtocol.EventInfo info) {
		var time = ManagerTemplate<TimeManager>.instance.GetDateByFormat(info.time, "MM月dd日 HH:mm");
		var logConfig = ManagerTemplate<GuildManager>.instance.GetData(info.type);
		// Types 5 and 13 treat data[0] as the first template argument and parse data[1] as a
		// donation config id; a non-numeric data[1] makes int.Parse throw.
		if (info.type == 5 || info.type == 13) {
			var donateId = int.Parse(info.data[1]);
			var config = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(donateId);
			var personalRewardValue = config.personRewardCurrency[0].value.ToString();
			var guildRewardValue = config.guildRewardCurrency[0].value.ToString();
			string content;
			// Type 5 fills four template arguments, ending with the guild reward; type 13 fills
			// only the first three.
			if (info.type == 5) {
				content = ColorConst.colorStringA + time + "  " + TipsUtil.GetTipsInfo(logConfig.logContent, new string[]{info.data[0], SimpleCalculator.FormatNum_Tenthousand(config.donateCurrency[0].value, "f0") + CurrencyUtil.GetCurrencyText(config.donateCurrency[0].currency), personalRewardValue, guildRewardValue});
			} else {
				content = ColorConst.colorStringA + time + "  " + TipsUtil.GetTipsInfo(logConfig.logContent, new string[]{info.data[0], SimpleCalculator.FormatNum_Tenthousand(config.donateCurrency[0].value, "f0") + CurrencyUtil.GetCurrencyText(config.donateCurrency[0].currency), personalRewardValue});
			}
			
			return content;
		} else {
			// Other types pass the raw data array as template arguments and close the colour tag
			// with "[-]".
			var content = ColorConst.colorStringA + time + "  " + TipsUtil.GetTipsInfo(logConfig.logContent, info.data) + "[-]";
			
			return content;
		}
	}
}
