/*
 * Asks the native side for a GPS position, parses the comma-separated reply into a
 * SetLongitudeLatitudeReq, and sends it to the server when asked.
 */
using UnityEngine;
public class SDKGpsLocation : SDKInterface<SDKGpsLocation>
{
	public NetProtocol.SetLongitudeLatitudeReq req;
	
	public void Init ()
	{
		CallAPI ("Init", name, "GpsCallBack");
	}
	
	/// <summary>
	/// Expects "longitude,latitude,place" and cuts the place at its first 市, e.g. "120,30,X市Y"
	/// gives 120, 30 and "X". A parse error, or a single comma that makes the latitude length
	/// negative, clears req; a message with no comma leaves req as it was.
	/// </summary>
	public void GpsCallBack (string msg)
	{
		try {
			if (msg.IndexOf (",") > -1) {
				req = new NetProtocol.SetLongitudeLatitudeReq ();
				req.longitude = short.Parse (msg.Substring (0, msg.IndexOf (",")));
				req.latitude = short.Parse (msg.Substring (msg.IndexOf (",") + 1, msg.LastIndexOf (",") - msg.IndexOf (",") - 1));
				string locationInfo = msg.Substring (msg.LastIndexOf (",") + 1);
				if (locationInfo.IndexOf ("市") > -1) {
					locationInfo = locationInfo.Substring (0, locationInfo.IndexOf ("市"));
				}
				
				req.location_info = locationInfo;
				if (PlayerManager.me != null) {
					PlayerManager.me.location_info = locationInfo;
				}
			}
		} catch (System.Exception e) {
			req = null;
			Debug.LogError ("获取地理位置失败 " + e.Message + ", stacek:" + e.StackTrace);	
		}
	}

	//上传地理位置
	public void UploadGpsLocation ()
	{
		// Sends nothing until a callback has produced req with a location that is neither null nor
		// the literal "null".
		if (req != null && req.location_info != null && !"null".Equals (req.location_info)) {
			PrireLin.Managers.ProtocolManager.Send (NetProtocol.MSGID.CSSetLongitudeLatitudeReq, req);
		}
	}

	//请求地理位置
	public void GetGpsLocation ()
	{
		// Skipped in the test iOS mode; otherwise calls the static Java method directly instead of
		// through CallAPI and only logs failures.
		var iosType = (PrireLin.ZALMERIOBaseEngine.instance as Engine).getIosType();
        if (iosType == IOSType.test) {
            return;
        }
        string methodName = "getGpsLocation";
        object[] args = new object[0];
        using (var javaClass = new AndroidJavaClass(GetJavaClass())) {
            try {
                javaClass.CallStatic(methodName, args);
            }catch (System.Exception ex) {
                JZLog.LogError("CallAPI:" + methodName + "," + this.GetJavaClass() + "," + ex.Message + "," + ex.StackTrace);
            }
        }
	}
	
	protected override string GetJavaClass ()
	{
		return "com.zalmerio.kj.xproject.platform.sdk_image_upload.SdkGpsLocation";
	}
	
	public class JsonMessage
	{
		public int result;
		public string value;
	}
}
