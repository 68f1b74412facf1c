/*
 * Receives app lifecycle messages from the native side and answers native queries for device and
 * app details through CallAPI on its own Java class.
 */
using UnityEngine;

	public class SDKAppState : SDKInterface<SDKAppState>
	{
		
		/// <summary>
		/// Pause or stop lowers the frame rate to 5 and calls SetJingYin(true); start or resume
		/// restores 30 and calls SetJingYin(false). Resume also calls RestDelayTime, and any other
		/// string is ignored.
		/// </summary>
		public void StateMessage (string data)
		{
			if (data == "onStart") {
				Application.targetFrameRate = 30;
				MusicManager.instance.SetJingYin (false);
			} else if (data == "onResume") {
				Application.targetFrameRate = 30;
				ManagerTemplate<TimeManager>.instance.RestDelayTime ();
				MusicManager.instance.SetJingYin (false);
			} else if (data == "onPause") {
				Application.targetFrameRate = 5;
				MusicManager.instance.SetJingYin (true);
			} else if (data == "onStop") {
				Application.targetFrameRate = 5;
				MusicManager.instance.SetJingYin (true);
			}
		}
		
		public string GetDeviceModule ()
		{
			return CallAPI<string> ("GetDeviceModule");
		}
		
		public string GetVersionSdk ()
		{
			return CallAPI<string> ("GetVersionSdk");
		}
		
		public string GetVersionRelease ()
		{
			return CallAPI<string> ("GetVersionRelease");
		}
		
		public string GetDeviceID ()
		{
			return CallAPI<string> ("GetDeviceID");
		}
		
		public string GetAppName ()
		{
			// In the test iOS mode a fixed id is returned without asking the native side.
			var iosType = (PrireLin.ZALMERIOBaseEngine.instance as Engine).getIosType();
        	if (iosType == IOSType.test) {
        	    return "com.dorvevia.nproject";
			}
			return CallAPI<string> ("GetAppName");
		}
		
		
		protected override string GetJavaClass ()
		{
			return "com.zalmerio.common.SDKAppState";
		}
		
	}
