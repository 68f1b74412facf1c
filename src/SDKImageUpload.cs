/*
 * Starts a native image upload for the current player and server, then turns the native JSON reply
 * into a tip or an UPLOAD_IMAGE_COMPLETE event.
 */
using PrireLin.Managers;
using UnityEngine;
using JsonFx.Json;

public class SDKImageUpload : SDKInterface<SDKImageUpload>
{
	public void Init ()
	{
		// Turns the check-test flag off before registering this object's name and ImageCallback as
		// the reply target.
		SetCheckTestMode(false);
        CallAPI ("Init", name, "ImageCallback");
	}

	public void ImageCallback (string msg)
	{
		try {
			JsonMessage jsonMessage = JsonReader.Deserialize<JsonMessage> (msg);
			// Result 0 shows tip 2534 and result 1 passes value on with the event; other results
			// do nothing. Any failure is logged and reported through HttpUtil.
			switch(jsonMessage.result){
				case 0:	TipsManager.ShowTip(2534);break;
				case 1:
					
					string data = jsonMessage.value;
					
					EventManager.instance.DispatchEvent (EventManager.instance, SDKManager.UPLOAD_IMAGE_COMPLETE, data);
					
					break;
			}
		} catch (System.Exception ex) {
			Debug.LogError ("头像回调失败 " + ex);
			HttpUtil.ReportError ("SDKImageUpload:" + ex.Message);
		}
		
	}
	
	public void UploadImage ()
	{
		// Requires PlayerManager.me and playerServerInfo to be set; both ids go to the native side
		// as strings.
		NetProtocol.PlayerAllInfo pInfo = PlayerManager.me;
		NetProtocol.ServerInfo sInfo = ManagerTemplate<PlayerManager>.instance.playerServerInfo;
		//上传图片
		CallAPI ("startImageUpload", sInfo.server_id.ToString (), pInfo.id.ToString ());
		
	}
	
	protected override string GetJavaClass ()
	{
		return "com.zalmerio.kj.xproject.platform.sdk_image_upload.SdkImageUpload";
	}
	
	public class JsonMessage
	{
		public int result;
		public string value;
	}
}
