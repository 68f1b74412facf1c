/*
 * Bridges the game to a native platform SDK. Most requests are built as string-keyed dictionaries,
 * serialized to JSON and passed through CallAPI to the native class named by GetJavaClass; replies
 * come back as JSON strings into Message. Payment runs in stages. FillPayParam gathers player,
 * server and order data, and RequestPay sends it as a query string to the configured pay URL, one
 * request at a time. A "200" result then passes the server's order id to OpenPay for the native
 * payment call. Subclasses can change outgoing requests through the SDKInit,
 * OnBeforeOpenLoginWindow and OnBeforePay hooks, and they receive any reply code not handled here
 * in OnMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using NetProtocol;
using JsonFx.Json;
using PrireLin.Managers;


	/// <summary>
	/// Deserialized reply of the pay URL; result holds the status as a string such as "200", and on
	/// success data is used as the order id.
	/// </summary>
	public class OrderResult
	{
		public string result;
		public string cmd;
		public string data;
		public string message;
	}

	public class SDK : SDKInterface<SDK>
	{
		public void Init ()
		{
			JZLog.Log ("GetSDKClass" + GetSDKClass ());
			// Registers the name from GetSDKClass with the native side before anything else is
			// sent.
			CallAPI ("SetClassName", GetSDKClass ());
			
			Dictionary<string, object> jsonParams = NewParam ();
			
			// The flag is set before the SDKInit request goes out, so it is already true while the
			// native side handles that call.
			ManagerTemplate<SDKManager>.instance.isSdkInitComplete = true;
			
			SendToSDK ("SDKInit", SDKInit (jsonParams));
		}
		
		protected Dictionary<string, object> NewParam ()
		{
			return new Dictionary<string, object> ();
		}
		
		/// <summary>
		/// Serializes with JsonFx; an empty dictionary goes out as an empty JSON object.
		/// </summary>
		protected void SendToSDK (string method, Dictionary<string, object> dict)
		{
			string jsonParam = JsonWriter.Serialize (dict);
			SendToSDK (method, jsonParam);
		}
		
		protected void SendToSDK (string method, string jsonParam)
		{
			CallAPI (method, jsonParam);
		}
		
		
		public virtual void OpenLoginWindow ()
		{
			JZLog.Log ("SDK OpenLoginWindow");
			Dictionary<string, object> jsonParams = NewParam ();
			// Tells the native side which object and method should receive its reply; Message
			// below carries that method name and parses such replies.
			jsonParams.Add ("CallbackObject", "Engine");
			jsonParams.Add ("CallbackMethod", "Message");
			SendToSDK ("OpenLoginWindow", OnBeforeOpenLoginWindow (jsonParams));
		}
		
		public string GetAgentID ()
		{
			return CallAPI<string> ("GetAgentID");
		}
		
		protected virtual Dictionary<string, object> OnBeforeOpenLoginWindow (Dictionary<string, object> jsonParams)
		{
			return jsonParams;
		}
		
		/// <summary>
		/// Expects a JSON object with an integer code and a string data, e.g. {"code":5,"data":"x"}
		/// gives code 5 and data "x"; codes not matched below go to OnMessage.
		/// </summary>
		public void Message (string data)
		{
			JsonMessage jsonMessage = JsonReader.Deserialize<JsonMessage> (data);
			
			
			switch (jsonMessage.code) {
			
			case (int)MessageCode.Login_Local_Logining:
				
				SetActivityIndicatorStyle ();
                StartActivityIndicator();
				break;
			case (int)MessageCode.Api_Error_User_Logout:	
			case (int)MessageCode.Api_Error_App_Not_Auth:			
				// On logout or missing authorization, the SDK state restarts when the game is in
				// the SDK, account or game state; any other state starts PreGameState with
				// "Relogin" and 1f.
				if (StateMachine.Instance.IsCurrentState<SdkState> () ||
					StateMachine.Instance.IsCurrentState<AccountState> () ||
					StateMachine.Instance.IsCurrentState<GameState> ()) {
					StateMachine.Instance.Init<SdkState> ();
				} else {
					StateMachine.Instance.Init<PreGameState> ("Relogin", 1f);
				}
				break;
				
			default:
				OnMessage (jsonMessage.code, jsonMessage.data);
				break;
			}
			
			
		}
		
		public class JsonMessage
		{
			public int code;
			public string data;
		}
		
		public virtual void Exit ()
		{
			// The role is submitted with "exitServer" first; the config quit flag then chooses
			// between quitting the application and SDKManager's own Exit.
			ManagerTemplate<PlayerManager>.instance.submitRoleRole ("exitServer");
			
			
			bool quit=ManagerTemplate<ConfigManager>.instance.GetQuitFlag ();
			if (quit) {
				Application.Quit ();
			} else {
				ManagerTemplate<SDKManager>.instance.Exit ();
			}
		}
	
		
		protected virtual void OnMessage (int code, string data)
		{
		}
		

		
		protected virtual Dictionary<string, object> SDKInit (Dictionary<string, object> jsonParams)
		{
			return jsonParams;
		}

		/// <summary>
		/// Copies the PayParam fields under the native key names and uses resp.data as OrderID. The
		/// product id is looked up from amount and recharge type, and OnBeforePay may change the
		/// dictionary before it is sent.
		/// </summary>
		public virtual void OpenPay (PayParam payParam, OrderResult resp)
		{
			Dictionary<string, object> jsonParams = NewParam ();
			jsonParams.Add ("RechargeType", payParam.gt);
			jsonParams.Add ("RechargeName", payParam.gtn);
			jsonParams.Add ("Amount", payParam.m);
			jsonParams.Add ("OrderID", resp.data);
			jsonParams.Add ("ServerID", payParam.s);
			jsonParams.Add ("Platform", payParam.p);
			jsonParams.Add ("PlayerID", payParam.r);
			jsonParams.Add ("PlayerName", payParam.rn);
			jsonParams.Add ("AccountName", payParam.un);
			jsonParams.Add ("Game", payParam.g);
			jsonParams.Add ("AmountType", payParam.at);
			jsonParams.Add ("ProductId", ManagerTemplate<RechargeManager>.instance.GetProductIdByMoneyAndType (payParam.m, payParam.gt));
			
			SendToSDK ("OpenPay", OnBeforePay (jsonParams));
		}

		public virtual PayParam FillPayParam(ResponseRechargeOrderResp resp)
		{
			return GeneratePayParam(resp);	
		}

		/// <summary>
		/// Takes game and platform from config, identity from PlayerManager, and amount and type
		/// from the order; at is always 1 and mac an empty string.
		/// </summary>
		protected PayParam GeneratePayParam (ResponseRechargeOrderResp resp)
		{
			PayParam payParam = new PayParam ();
			payParam.g = ManagerTemplate<ConfigManager>.instance.GetValue ("Game", "Url");
			payParam.p = ManagerTemplate<ConfigManager>.instance.GetValue ("SDK", "Platform");
			payParam.r = PlayerManager.me.id;
			payParam.rn = PlayerManager.me.nick_name;
			payParam.un = PlayerManager.accname;
			// The server id is sent as 0 when the server info status is 6, otherwise the real
			// server_id.
			payParam.s = ManagerTemplate<PlayerManager>.instance.playerServerInfo.status != 6 ? ManagerTemplate<PlayerManager>.instance.playerServerInfo.server_id : 0;
			payParam.imei = ManagerTemplate<SDKManager>.instance.GetDeviceID ();
			payParam.device = ManagerTemplate<SDKManager>.instance.GetDeviceID ();
			payParam.mac = string.Empty;
			payParam.mac = string.Empty;

			payParam.m = resp.recharge_order.amount;
			payParam.gt = resp.recharge_order.recharge_type;
			payParam.gtn = GetRechargeName (resp.recharge_order);
			payParam.at = 1;

			return payParam;
		}
		
		/// <summary>
		/// Picks a fixed label from recharge_type and index. Type 2 with index 1 or 2 and type 3
		/// with index 1 have their own labels, and any other type gets the default label. Type 2 or
		/// 3 with another index returns an empty string, e.g. type 3 with index 2 gives "".
		/// </summary>
		protected string GetRechargeName (RechargeOrderInfo info)
		{
			string result = string.Empty;
			if (info.recharge_type == 2) {
				if (info.index == 1) {
					result = "周卡";
				} else if (info.index == 2) {
					result = "月卡";
				}
			} else if (info.recharge_type == 3) {
				if (info.index == 1) {
					result = "等级基金";
				}
			} else {
				result = "钻石";
			}
			
			return result;
		}
		/// <summary>
		/// True while a pay request is in flight; DoRequestPay waits on it, so only one request
		/// reaches the pay URL at a time.
		/// </summary>
		private bool isRequesting;

		public virtual void RequestPay (PayParam payParam)
		{
			if (payParam != null) {
				StartCoroutine (DoRequestPay (payParam));
			}
		}
		
		private IEnumerator DoRequestPay (PayParam payParam)
		{				
			// Polls once per frame until the earlier request clears the flag.
			while (isRequesting) {
				yield return 0;
			}
			
			isRequesting = true;
			
			string url = ManagerTemplate<ConfigManager>.instance.GetValue ("Pay", "Url");
			url = url + "?" + UrlParam (payParam);
			
			WWW www = new WWW (url);
			
			yield return www;

			// Cleared as soon as the response arrives and before parsing, so a waiting request can
			// start even if handling this reply fails.
			isRequesting = false;

			if (www.error != null) {
				JZLog.LogError ("DoRequestPay:" + www.error);
			} else {
				OrderResult resp = JsonReader.Deserialize<OrderResult> (www.text);
				
				JZLog.LogError ("result:" + resp.result + ",cmd:" + resp.cmd + ",data:" + resp.data + ",message:" + resp.message);
				
				// Dispatched with the result string for every reply that parses, success or not,
				// before the branch below.
				SdkPayComplete (resp.result);

				// Only "200" opens native payment; every other result, listed or not, shows the
				// server's message as a tip.
				switch (resp.result) {
				case "200":
					OpenPay (payParam, resp);
					break;
				case "400":
				case "401":
				case "402":
				default:
					TipsManager.ShowTip (resp.message);
					break;
				}
				
			}
		}

		/// <summary>
		/// Builds the query string with every value URL-escaped and fields joined by "&amp;". It
		/// ends in pid with no trailing separator, e.g. "g=a&amp;p=b&amp;...&amp;mac=&amp;pid=42";
		/// an empty mac still yields "mac=".
		/// </summary>
		string UrlParam (PayParam payParam)
		{
			System.Text.StringBuilder sb;
			
			sb = new System.Text.StringBuilder ();
			
			sb.Append ("g=").Append (WWW.EscapeURL (payParam.g)).Append ("&");
			
			sb.Append ("p=").Append (WWW.EscapeURL (payParam.p)).Append ("&");
			
			sb.Append ("r=").Append (WWW.EscapeURL (payParam.r.ToString ())).Append ("&");
			
			sb.Append ("rn=").Append (WWW.EscapeURL (payParam.rn)).Append ("&");
			
			sb.Append ("un=").Append (WWW.EscapeURL (payParam.un)).Append ("&");
			
			sb.Append ("s=").Append (WWW.EscapeURL (payParam.s.ToString ())).Append ("&");
			
			sb.Append ("m=").Append (WWW.EscapeURL (payParam.m.ToString ())).Append ("&");
			
			sb.Append ("gt=").Append (WWW.EscapeURL (payParam.gt.ToString ())).Append ("&");
			
			sb.Append ("gtn=").Append (WWW.EscapeURL (payParam.gtn)).Append ("&");
			
			sb.Append ("at=").Append (WWW.EscapeURL (payParam.at.ToString ())).Append ("&");
			
			sb.Append ("imei=").Append (WWW.EscapeURL (payParam.imei)).Append ("&");
			
			sb.Append ("device=").Append (WWW.EscapeURL (payParam.device)).Append ("&");
			
			sb.Append ("mac=").Append (WWW.EscapeURL (payParam.mac)).Append ("&");
			sb.Append ("pid=").Append (WWW.EscapeURL (ManagerTemplate<RechargeManager>.instance.GetProductIdByMoneyAndType (payParam.m, payParam.gt)));
			
			return sb.ToString ();
		}
		
		public virtual void OpenFloatWindow ()
		{
			Dictionary<string, object> jsonParams = NewParam ();
			SendToSDK ("OpenFloatWindow", jsonParams);
		}
		
		protected virtual Dictionary<string, object> OnBeforePay (Dictionary<string, object> jsonParams)
		{
			return jsonParams;
		}
		
		protected virtual string GetSDKClass ()
		{
			return string.Empty;
		}
		
		protected override string GetJavaClass ()
		{
			return "com.zalmerio.common.SDK";
		}
		
		
		/// <summary>
		/// Generic JSON helper for subclasses that parse the data handed to OnMessage.
		/// </summary>
		protected T ParseData<T> (string data)
		{
			return JsonReader.Deserialize<T> (data);
		}
		
		
		/// <summary>
		/// When the current scene is AccountLoginScene, systems are cleared, AccountState starts
		/// and GAME_SWITCH_ACCOUNT is raised; otherwise LOGIN_COMPLETE is raised. Either way data
		/// is wrapped in a one-element array.
		/// </summary>
		public static void LoginComplete (object data)
		{
			SceneConfig.SceneName next = SceneConfig.SceneName.Login;
			
			if (Scene.Instance is AccountLoginScene) {
				next = SceneConfig.SceneName.AccountLogin;
			}
			
			if (next != SceneConfig.SceneName.Login) {
				Manager.SystemClear ();
				StateMachine.Instance.Init<AccountState> (true);
				EventManager.instance.DispatchEvent (EventManager.instance, SDKManager.GAME_SWITCH_ACCOUNT, new object[]{ data });
			} else {
				EventManager.instance.DispatchEvent (EventManager.instance, SDKManager.LOGIN_COMPLETE, new object[]{ data });
			}
		}

		//支付sdk支付完成，回调
		public static void SdkPayComplete (object data)
		{
			EventManager.instance.DispatchEvent (EventManager.instance, SDKManager.PAY_SDK_COMPLETE, new object[]{ data });
		}
		
		/// <summary>
		/// Does nothing by default; subclasses that report role data override it.
		/// </summary>
		public virtual void SubmitRoleData (SDKManager.RoleData roleData)
		{
		}

		/// <summary>
		/// Flattens the pay parameters and order id into strings for an ExInfo and returns its
		/// encoded form.
		/// </summary>
		protected string GetExInfo (PayParam payParam, OrderResult resp)
		{
			ExInfo exInfo = new ExInfo ();
			exInfo.game = payParam.g;
			exInfo.plat = payParam.p;
			exInfo.server = payParam.s.ToString ();
			exInfo.goodsType = payParam.gt.ToString ();
			exInfo.order = resp.data;
			exInfo.un = payParam.un;
			exInfo.roleId = payParam.r.ToString ();
			exInfo.roleName = payParam.rn;
			exInfo.amount = payParam.m.ToString ();
			exInfo.amountType = payParam.at.ToString ();

			return exInfo.GetData ();
		}
		
		public class ExInfo
		{
			public string game = string.Empty;
			public string plat = string.Empty;
			public string server = string.Empty;
			public string goodsType = string.Empty;
			public string order = string.Empty;
			public string un = string.Empty;
			public string roleId = string.Empty;
			public string roleName = string.Empty;
			public string amount = string.Empty;
			public string amountType = string.Empty;
			
			/// <summary>
			/// Serializes this object to JSON, encodes the UTF-8 bytes as Base64 and URL-escapes
			/// the result, so Base64 characters such as "+", "/" and "=" are percent-encoded.
			/// </summary>
			public string GetData ()
			{
				string json = JsonWriter.Serialize (this);
				
				byte[] str = System.Text.Encoding.UTF8.GetBytes (json);
				
				return WWW.EscapeURL (System.Convert.ToBase64String (str), System.Text.Encoding.UTF8);
			}
		}
		
	}
