/*
 * Opens the native download dialog through Show, passing the caller's arguments on unchanged.
 */
using UnityEngine;

public class SDKGameNotice : SDKInterface<SDKGameNotice>
{
	
	private static SDKGameNotice _instance = null;
	
	/// <summary>
	/// Hides the inherited Instance with a lazily created object made by new.
	/// </summary>
	public static SDKGameNotice Instance {
		get {
			if (_instance == null) {
				_instance = new SDKGameNotice ();
			}
			return _instance;
		}
	}

	public void ShowDownload(params object[] args){
		CallAPI("Show",args);
	}
	protected override string GetJavaClass ()
	{
		return "com.zalmerio.download.SDKDownloadDialog";
	}
}
