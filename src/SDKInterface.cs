/*
 * Base for native SDK wrappers. Each subclass names its Java class, and calls go through a shared
 * SDKUtil after its ClassName is set to that class.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class SDKInterface<T> : MonoBehaviour where T : SDKInterface<T>, new()
{

	protected abstract string GetJavaClass();
	#region 单例模式
	/// <summary>
	/// Static fields of a generic type exist once per closed type, so each T has its own dictionary
	/// and sdkUtil; the component is added to the engine's GameObject on first access.
	/// </summary>
	private static Dictionary<string, T> dict = new Dictionary<string, T>();

	public static T Instance
	{
		get
		{
			//通过泛型获取类名
			var type = typeof(T);
			var className = type.Name;
			if (!dict.ContainsKey(className))
			{
				//把同名的单例对象，放入字典
				dict[className] = PrireLin.ZALMERIOBaseEngine.instance.gameObject.AddComponent<T>();
			}

			return dict[className];
		}
	}
	#endregion

	private static SDKUtil sdkUtil = new SDKUtil ();

    public void SetCheckTestMode(bool isEnable){
        // The flag is left unchanged only when the engine does not need the SDK and runs in the
        // test iOS mode.
        if (!(PrireLin.ZALMERIOBaseEngine.instance as Engine).isNeedSdk) {
            var iosType = (PrireLin.ZALMERIOBaseEngine.instance as Engine).getIosType();
	        if (iosType == IOSType.test) {
			    return;
			}
		}

        sdkUtil.mIsCheckTest = isEnable;
    }
	protected void CallAPI (string apiName, params object[] args)
	{
		// ClassName is set before each call because a subclass sharing the same T, and so the same
		// sdkUtil, may override GetJavaClass.
		sdkUtil.ClassName = GetJavaClass ();
		sdkUtil.CallAPI (apiName, args);
	}
	
	protected T1 CallAPI<T1> (string apiName, params object[] args)
	{
		sdkUtil.ClassName = GetJavaClass ();
		return sdkUtil.CallAPI<T1> (apiName, args);
	}

	protected void SetActivityIndicatorStyle ()
	{
		sdkUtil.SetActivityIndicatorStyle ();
	}
	public void StartActivityIndicator ()
	{
		sdkUtil.StartActivityIndicator ();
	}
	public void StopActivityIndicator ()
	{
		sdkUtil.StopActivityIndicator ();
	}
}
