/*
 * Reads client configuration values from the current server data node, which OnInit fills by
 * selecting a server and loading XML text obtained through the SDK interface. Every accessor
 * funnels through GetValue, which looks up a module by name and then a key inside it. Several
 * getters cache their first result in private fields that use string.Empty or -1 to mean not yet
 * read, so once a value is cached, later changes to the node are not seen. Uncached getters and
 * properties query the node again on each access.
 */
using System;
using PureMVC.Patterns;
using UnityEngine;
using JsonFx.Json;
using Config;
/// <summary>
/// Configs管理器
/// </summary>
public class ConfigManager: ManagerTemplate<ConfigManager>
{

	
	
	private string ResURL = string.Empty;
	
	/// <summary>
	/// 登录进度统计服务器
	/// </summary>
	/// <value>The URL of the login progress statistics.</value>
	private string LoginProgressStatisticsURL = string.Empty;
	
	
	
	/// <summary>
	/// 版本
	/// </summary>
	private string version = string.Empty;
	
	/// <summary>
	/// 游戏服务器区域ID
	/// </summary>
	private int serverAreaId = -1;
	

	//Client 和 Res 的服务器版本号
	private string clientVersion = string.Empty;
	private string resVersion = string.Empty;
	
	/// <summary>
	/// 登录IP许可服务器地址
	/// </summary>
	/// <value>The URL of the login IP allowance check.</value>
	private string LoginIPAllowanceCheckURL = string.Empty;
	
	public string CurPlatformName
	{
		get
		{
			return GetValue("SDK", "Platform");
		}
	}
	
	
	
	/// <summary>
	/// 当前数据节点
	/// </summary>
	private DataNode CurDataNode
	{
		get
		{
			return ServerInfoConfig.CurDataNode;
		}
	}
	
	
	protected override void OnInit()
	{
		// Server selection runs before the XML is loaded; when the SDK yields null text, LoadXML
		// is skipped.
		ServerInfoConfig.SelectServer();
		//从SDK获取xml文本，然后读取并生成DataNode对象
		string xmlText = SDKInterface<ServerInfoConfig>.Instance.GetText();
		if (xmlText != null)
		{
			ServerInfoConfig.LoadXML(xmlText);
		}
	}
	
	
	public bool IsBaiduPlatform()
	{
		// Always reports false; no configuration is consulted.
		return false;
	}
	
	
	/// <summary>
	/// 根据模块名获取模块
	/// 然后根据指定key获取value
	/// </summary>
	/// <param name="Module">模块名</param>
	/// <param name="Key">key</param>
	/// <returns></returns>
	public string GetValue(string Module, string Key)
	{
		DataModule module = CurDataNode.GetModule(Module);
		if(module == null)
		{
			return null;
		}
		// At this level only a missing module yields null; how a missing key is handled is left to
		// DataModule.GetData.
		return module.GetData(Key);
	}

	
	
	
	/// <summary>
	/// 获取资源服务器地址
	/// </summary>
	/// <returns></returns>
	public string GetResURL()
	{
		if (ResURL == string.Empty)
		{
			// If the lookup returns null, ResURL becomes null, which no longer equals
			// string.Empty, so later calls return null without looking it up again.
			ResURL = ConfigManager.instance.GetValue("Resource", "Url");
		}
		return ResURL;
	}

	/// <summary>
	/// 获取登录进度服务器地址
	/// </summary>
	/// <returns></returns>
	public string GetLoginProgressStatisticsURL()
	{
		if (LoginProgressStatisticsURL == string.Empty)
		{
			LoginProgressStatisticsURL = ConfigManager.instance.GetValue("Statistics", "Url");
		}
		return LoginProgressStatisticsURL;
	}

	
	/// <summary>
	/// 错误统计地址
	/// </summary>
	/// <value>The error report URL.</value>
	public string ErrorReportURL
	{
		get
		{
			return GetValue("ErrorReport", "Url");
		}
	}
	
	
	/// <summary>
	/// 获取版本号
	/// </summary>
	/// <returns></returns>
	public string GetVersion()
	{
		if (version == string.Empty)
		{
			version = ConfigManager.instance.GetValue("Server", "Version");
			// Null is turned back into string.Empty, so a missing version is looked up again on
			// each call.
			if (version == null)
			{
				version = string.Empty;
			}
		}
		return version;
	}
	
	
	
	
	/// <summary>
	/// 获取游戏服务器区域ID
	/// </summary>
	/// <returns></returns>
	public int GetServerAreaID()
	{
		//这个值是固定的，每个客户端只有一个，所以获取一次后就缓存了
		if (serverAreaId == -1)
		{
			string areaIDStr = ConfigManager.instance.GetValue("ServerAreaID", "Url");
			if (areaIDStr == null)
			{
				serverAreaId = 0;	// 默认设置为0，即服务器区域不存在
			}
			else
			{
				// int.Parse throws on a non-numeric value such as "abc". A missing entry caches 0
				// instead, and since 0 differs from -1 it is not looked up again.
				serverAreaId = int.Parse(areaIDStr);
			}
		}
		return serverAreaId;
	}

	public int GetTestServerAreaID()
	{
		 return getAreaID("TestServerAreaID");
	}
	
	public int GetBestServerAreaID()
	{
		return getAreaID("BestServerAreaID");
	}
	
		
	//是否可以退出unity
	public bool GetQuitFlag()
	{
		string quit = string.Empty;
		quit = ConfigManager.instance.GetValue("QuitUnity", "Flag");
		// A missing or empty flag defaults to true; otherwise only the exact, case-sensitive
		// "true" returns true, so "True" or "1" yields false.
		if (quit == null || quit.Equals(string.Empty))
		{
			quit = "true";
		}
		
		if (quit.Equals("true"))
		{
			return true;
		}
		return false;
	}
	
	//返回获取Android版本号的URL
	public string GetCheckVersionUrl()
	{
		return ConfigManager.instance.GetValue("check_version_url", "Url");
	}
	
	//返回Android游戏包下载URL
	public string GetGame()
	{
		return ConfigManager.instance.GetValue("Game", "Url");
	}
	
	//获取平台名称
	public string GetPlatform()
	{
		return ConfigManager.instance.GetValue("SDK", "Platform");
	}
	
	/// <summary>
	/// 获取游戏客户端版本号
	/// </summary>
	/// <returns></returns>
	public string GetClientVersion()
	{
		if (clientVersion == string.Empty)
		{	
			// Reads the same Server/Version key as GetVersion but caches it in a separate field.
			clientVersion = ConfigManager.instance.GetValue("Server", "Version");
			if (clientVersion == null)
			{
				clientVersion = string.Empty;
			}
		}
		return clientVersion;
	}
	
	
	/// <summary>
	/// 获取不同类型的区域ID，比如最佳服务器，测试服务器之类
	/// </summary>
	/// <returns>The area ID.</returns>
	/// <param name="key">Key.</param>
	private int getAreaID(string key)
	{
		string TestServerAreaID =  string.Empty;
		TestServerAreaID =  ConfigManager.instance.GetValue(key, "Url");
		if(TestServerAreaID != null)
		{
			// Not cached, so each call repeats the lookup; a missing key returns -1, and a
			// non-numeric value makes int.Parse throw.
			return int.Parse(TestServerAreaID);
		}
		return -1;

	}
	
	/// <summary>
	/// 获取游戏Res服务器版本号
	/// </summary>
	/// <returns></returns>
	public string GetResVersion()
	{
		if (resVersion == string.Empty)
		{
			resVersion = ConfigManager.instance.GetValue("Server", "ResVersion");
			if (resVersion == null)
			{
				resVersion = string.Empty;
			}
		}
		return resVersion;
	}
	
	
	/// <summary>
	/// 获取登录IP许可服务器地址
	/// </summary>
	/// <returns></returns>
	public string GetLoginIPAllowanceCheckURL()
	{
		if (LoginIPAllowanceCheckURL == string.Empty)
		{
			LoginIPAllowanceCheckURL = ConfigManager.instance.GetValue("IPAllowance", "Url");
		}
		return LoginIPAllowanceCheckURL;
	}

}
