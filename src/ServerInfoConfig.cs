/*
 * Keeps a registry of server setups, one DataNode per ServerInfoType, each made of DataModules
 * holding string key/value pairs such as host, port, versions, SDK class and service endpoints.
 * The static constructor registers the built-in setups, and LoadXML can add or replace setups from
 * an XML document. CurConfig selects one setup and caches its node in CurDataNode for lookups such
 * as IsIgnorePlatform. All registration goes through AddNode, so a later node with the same
 * ServerInfoType replaces the earlier one whole. The instance member GetText uses the base type's
 * CallAPI instead of this registry.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml;


/// <summary>
/// 服务器信息 
/// </summary>
public class ServerInfoConfig : SDKInterface<ServerInfoConfig> {

    /// <summary>
    /// Keyed by each node's Name, so it holds at most one node per ServerInfoType.
    /// </summary>
    private static Dictionary<ServerInfoType, DataNode> dict; //多个渠道数据

    /// <summary>
    /// Holds the enum's default value until CurConfig is set successfully, and it only ever changes
    /// together with curDataNode.
    /// </summary>
    private static ServerInfoType curConfig;

    /// <summary>
    /// Null until the first successful CurConfig assignment; IsIgnorePlatform checks for that case.
    /// </summary>
    private static DataNode curDataNode;



    /// <summary>
    /// Runs once, before the first use of any static member. The order of the AddNode calls matters
    /// only if two builders return the same type, in which case the later one wins. IOS_ONE_SDK
    /// reads the engine instance, so that instance must already exist and be an Engine when this
    /// class is first touched.
    /// </summary>
    static ServerInfoConfig()
    {
        dict = new Dictionary<ServerInfoType, DataNode>();

        AddNode(ServerInfoConfig.ZALMERIO_INNER());
        AddNode(ServerInfoConfig.ZALMERIO_PINGCE());
        AddNode(ServerInfoConfig.IOS_ONE_SDK());
        AddNode(ServerInfoConfig.IOS_FC());
        AddNode(ServerInfoConfig.ZALMERIO_OUT());
        AddNode(ServerInfoConfig.PT());
        AddNode(ServerInfoConfig.WYR());
        AddNode(ServerInfoConfig.TEST());
        AddNode(ServerInfoConfig.UC_RELEASE());
        
    }



    #region 属性
    /// <summary>
    /// Copies the running Engine's serverInfoType into CurConfig, so the same registered-type check
    /// applies. The instance must be an Engine, because the as cast yields null otherwise.
    /// </summary>
    public static void SelectServer()
    {
        CurConfig = (PrireLin.ZALMERIOBaseEngine.instance as Engine).serverInfoType;
    }


    /// <summary>
    /// Setting an unregistered type logs an error and keeps both the previous type and the previous
    /// node. A registered type updates both fields together, so they stay in step.
    /// </summary>
    public static ServerInfoType CurConfig
    {
        get { return curConfig; }

        set
        {
            if(! dict.ContainsKey(value))
            {
                JZLog.LogError("不存在配置:" + value, string.Empty);
                return;
            }
            
            curConfig = value;

            curDataNode = dict[curConfig];
        }
    }

    /// <summary>
    /// Read-only view of the selected node, null before any successful selection.
    /// </summary>
    public static DataNode CurDataNode
    {
        get { return curDataNode;}
    }
    #endregion

    /// <summary>
    /// Does not touch the static registry; it calls the base type's CallAPI with the name GetText
    /// and returns the string result.
    /// </summary>
    public string GetText()
    {
       return CallAPI<string>("GetText");
    }



    /// <summary>
    /// Built from the engine's iosType as read when the static constructor runs, so later iosType
    /// changes do not rebuild this node.
    /// </summary>
    static DataNode IOS_ONE_SDK()
    {
        DataNode node = DataNode.Create(ServerInfoType.IOS_ONESDK);
        Engine engine = (Engine)PrireLin.ZALMERIOBaseEngine.instance;

        string payType = "2";
        if (engine.iosType == IOSType.g1 || engine.iosType == IOSType.ky || engine.iosType == IOSType.xy ||
            engine.iosType == IOSType.pp)
        {
            payType = "1";
        }

        // Sets the platform value for the SDK module. xy, ip and ts map to their own names,
        // iphoneios maps to ceshi, and every other iosType maps to one.
        string plat = "one";
        if (engine.iosType == IOSType.xy)
        {
            plat = "xy";
        }
        else if (engine.iosType == IOSType.ip)
        {
            plat = "ip";
        }
        else if (engine.iosType == IOSType.ts)
        {
            plat = "ts";
        }
        else if (engine.iosType == IOSType.iphoneios)
        {
            plat = "ceshi";
        }

      

        // This is the only built-in setup with a PayIos module alongside Pay.
        node.AddModule(DataModule.Create("Extend").AddData("IgnorePlatform", "true"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "203.0.113.10").AddData("ServerPort", "7304")
                .AddData("Version", "7.4").AddData("ResVersion", "0.0"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", plat).AddData("Class", "SdkOne"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "i4"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://203.0.113.11/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://203.0.113.11/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://203.0.113.11/"))
            .AddModule(DataModule.Create("PayIos").AddData("Url", "http://203.0.113.10/web/appstore/sandbox.do"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://203.0.113.10/web/order"))
            .AddModule(DataModule.Create("NolifyInfo").AddData("Url", "http://203.0.113.10/ms/platUser/register"))
            .AddModule(DataModule.Create("LeaveMessage").AddData("Url", "http://203.0.113.10/web/playerMsg/add"))
            .AddModule(DataModule.Create("Statistics").AddData("Url", "http://203.0.113.10/ms_web/login/step/statistics"))
            .AddModule(DataModule.Create("ErrorReport").AddData("Url", "http://203.0.113.10/ms_web/game/client/error"))
            ;

        return node;
    }



    /// <summary>
    /// Registered under ServerInfoType.IOS; it uses the same SDK class and agent as the internal
    /// setup and has no PayIos module.
    /// </summary>
    static DataNode IOS_FC()
    {
        DataNode node = DataNode.Create(ServerInfoType.IOS);
        node.AddModule(DataModule.Create("Extend").AddData("IgnorePlatform", "true"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "203.0.113.10").AddData("ServerPort", "7306")
                .AddData("Version", "0.0").AddData("ResVersion", "5.0"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "zalmerio").AddData("Class", "Sdkjzwl"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "zalmerio"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://203.0.113.11/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://203.0.113.11/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://203.0.113.10/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://203.0.113.10/web/order"))
            .AddModule(DataModule.Create("NolifyInfo").AddData("Url", "http://203.0.113.10/ms/platUser/register"))
            .AddModule(DataModule.Create("LeaveMessage").AddData("Url", "http://203.0.113.10/web/playerMsg/add"))
            .AddModule(DataModule.Create("Statistics").AddData("Url", "http://203.0.113.10/ms_web/login/step/statistics"))
            .AddModule(DataModule.Create("ErrorReport").AddData("Url", "http://203.0.113.10/ms_web/game/client/error"))
            ;

        return node;
    }

    /// <summary>
    /// Replaces a node with the same Name whole rather than merging its modules. So a node loaded
    /// from XML drops any built-in modules it does not list.
    /// </summary>
    public static void AddNode(DataNode node)
    {
        if(dict.ContainsKey(node.Name))
        {
            dict[node.Name] = node;
        }
        else
        {
            dict.Add(node.Name, node);
        }
    }

    /// <summary>
    /// 加载xmml配置文件
    /// </summary>
    /// <param name="xmlContent"></param>
    public static void LoadXML(string xmlContent)
    {
        // Only XmlException is caught. Malformed text is logged with its row and column and leaves
        // the registry unchanged. Errors thrown inside LoadXML(XmlDocument), such as an unknown
        // enum name, reach the caller.
        XmlDocument xml = new XmlDocument();
      
        try
        {
            xml.LoadXml(xmlContent);

            LoadXML(xml);
        }
        catch (XmlException error)
        {
            Debug.LogError("XML:" + error.SourceUri + ",row:" + error.LineNumber + ",col:" + error.LinePosition + ",msg:" + error.Message + ",\nstack:"
                + error.StackTrace);
        }
    }

    /// <summary>
    /// 加载xmml配置文件
    /// </summary>
    /// <param name="xml"></param>
    public static void LoadXML(XmlDocument xml)
    {
        // The @LoadXML strings are progress markers logged at error level so each step shows in
        // the log; they do not change the result.
        JZLog.LogError("@LoadXML1", string.Empty);

        if (xml == null)
        {
            JZLog.LogError("xml对象空", string.Empty);
            return;
        }
        JZLog.LogError("@LoadXML2", string.Empty);
        // The path is relative to the document node, so this finds the root element only when it
        // is named serverInfos. Any other root gives null and nothing is loaded.
        XmlNode node = xml.SelectSingleNode("serverInfos");

        if (node == null)
        {
            JZLog.LogError("没有根节点", string.Empty);
            return;
        }
        JZLog.LogError("@LoadXML3", string.Empty);
        if (node.Name != "serverInfos")
        {
            JZLog.LogError("根配置错误", string.Empty);
            return;
        }
        JZLog.LogError("@LoadXML4", string.Empty);

        // Expected shape: <serverInfos current="TEST"><info name="PT"><Server ServerName="h"
        // ServerPort="9999"/></info></serverInfos>. The tag of each setup element is not checked,
        // only its name attribute.
        XmlNodeList xmlList = node.ChildNodes;

        if (xmlList != null)
        {
            JZLog.LogError("@LoadXML41", string.Empty);
            // Each child of the root describes one complete server setup.
            foreach (XmlNode n in xmlList)
            {
                JZLog.LogError("@LoadXML411", string.Empty);
                if (n == null)
                {
                    continue;
                }

                // Comment and text children have no attribute collection and are skipped here.
                if (n.Attributes == null)
                {
                    continue;
                }
                if (n.Attributes["name"] == null)
                {
                    continue;
                }
                JZLog.LogError("@LoadXML412", string.Empty);
              
                
                // The name must spell a ServerInfoType member exactly, because this Enum.Parse
                // overload is case-sensitive. Otherwise an ArgumentException stops the loop, and
                // the nodes added before it stay registered.
                DataNode dataNode = DataNode.Create(
                    (ServerInfoType)System.Enum.Parse(typeof(ServerInfoType), n.Attributes["name"].Value)
                );
                JZLog.LogError("@LoadXML413", string.Empty);
                // Every element child here is read as a module; other children are skipped.
                // For example, <Server ServerName="h" ServerPort="7304"/> becomes module "Server"
                // with ServerName=h and ServerPort=7304.
                foreach (XmlNode subN in n.ChildNodes)
                {
                    JZLog.LogError("@LoadXML4111", string.Empty);
                    if (subN.Attributes == null)
                    {
                        continue;
                    }
                    DataModule dataModule = DataModule.Create(subN.Name);

                    JZLog.LogError("@LoadXML4112", string.Empty);
                    foreach (XmlAttribute attribute in subN.Attributes)
                    {
                        JZLog.LogError("@LoadXML41111", string.Empty);
                        dataModule.AddData(attribute.Name, attribute.Value);
                        JZLog.LogError("@LoadXML41112", string.Empty);
                    }
                    JZLog.LogError("@LoadXML4113", string.Empty);
                    dataNode.AddModule(dataModule);
                    JZLog.LogError("@LoadXML4114", string.Empty);
                }
                JZLog.LogError("@LoadXML414", string.Empty);
                // Registered only after all its modules are filled, replacing any built-in node of
                // the same type.
                AddNode(dataNode);
                JZLog.LogError("@LoadXML415", string.Empty);
            }
            JZLog.LogError("@LoadXML42", string.Empty);
        }

        Debug.LogError("@LoadXML5");

        // The current attribute is applied after every child is registered, so it can name a setup
        // defined in the same document. Without the attribute, the previous selection is left as
        // it was.
        if(node.Attributes["current"] == null)
        {
            return;
        }
        Debug.LogError("@LoadXML6");
        // A name that parses but has no registered node is rejected by the CurConfig setter with a
        // logged error.
        CurConfig = (ServerInfoType)
                System.Enum.Parse(typeof(ServerInfoType), node.Attributes["current"].Value);
    }





    /// <summary>
    /// 内部服
    /// </summary>
    /// <returns></returns>
    static DataNode ZALMERIO_INNER()
    {
        // Internal setup. It is the only one with IPAllowance and QuitUnity modules, and its
        // services sit on different ports of one host.
        DataNode node = DataNode.Create(ServerInfoType.ZALMERIO_INNER);
        node.AddModule(DataModule.Create("Extend").AddData("IgnorePlatform", "true"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "192.168.1.220").AddData("ServerPort", "4301")
                .AddData("Version", "1.0").AddData("ResVersion", "1.0.0"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "zalmerio").AddData("Class", "Sdkjzwl"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "zalmerio"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://192.168.1.220/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://192.168.1.220/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://192.168.1.220:80/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://192.168.1.220:8002/web/order"))
            .AddModule(DataModule.Create("NolifyInfo").AddData("Url", "http://192.168.1.220:8001/ms/platUser/register"))
            .AddModule(DataModule.Create("LeaveMessage").AddData("Url", "http://192.168.1.220:8002/web/playerMsg/add"))
            .AddModule(DataModule.Create("Statistics").AddData("Url", "http://192.168.1.220:8004/ms_web/login/step/statistics"))
            .AddModule(DataModule.Create("ServerAreaID").AddData("Url", "0"))
            .AddModule(DataModule.Create("IPAllowance").AddData("Url", "http://192.168.1.220/ms_web/whiteController/ipTrue"))
            .AddModule(DataModule.Create("ErrorReport").AddData("Url", "http://192.168.1.220:8004/ms_web/game/client/error"))
            .AddModule(DataModule.Create("check_version_url").AddData("Url", "http://192.168.1.220/ms_web/server/getVersion"))
        .AddModule(DataModule.Create("Game").AddData("Url", "xjcq"))
        .AddModule(DataModule.Create("QuitUnity").AddData("Flag","false"))
            ;

      

        return node;
    }


    /// <summary>
    /// 测试服
    /// </summary>
    /// <returns></returns>
    static DataNode ZALMERIO_PINGCE()
    {
        // Has the same module keys as ZALMERIO_OUT, including PaySign. The two differ only in the
        // server port and the ResVersion string.
        DataNode node = DataNode.Create(ServerInfoType.ZALMERIO_PINGCE);
        node.AddModule(DataModule.Create("Extend").AddData("IgnorePlatform", "true"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "203.0.113.20").AddData("ServerPort", "4302")
                .AddData("Version", "1.0.0").AddData("ResVersion", "1.0.0_pingce"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "zalmerio").AddData("Class", "Sdkjzwl"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "kj"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://203.0.113.20/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://203.0.113.20/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://203.0.113.20/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://203.0.113.20/web/order"))
            .AddModule(DataModule.Create("NolifyInfo").AddData("Url", "http://203.0.113.20/ms/platUser/register"))
            .AddModule(DataModule.Create("LeaveMessage").AddData("Url", "http://203.0.113.20/web/playerMsg/add"))
            .AddModule(DataModule.Create("Statistics").AddData("Url", "http://203.0.113.20/ms_web/login/step/statistics"))
            .AddModule(DataModule.Create("ErrorReport").AddData("Url", "http://203.0.113.20/ms_web/game/client/error"))
            .AddModule(DataModule.Create("PaySign").AddData("Url", "http://203.0.113.20/web/sign"))
            .AddModule(DataModule.Create("check_version_url").AddData("Url", "http://203.0.113.20/ms_web/server/getVersion"))
            .AddModule(DataModule.Create("Game").AddData("Url", "bz"))
            .AddModule(DataModule.Create("ServerAreaID").AddData("Url", "0"))
            ;

        return node;
    }


    /// <summary>
    /// 外服
    /// </summary>
    /// <returns></returns>
    static DataNode ZALMERIO_OUT()
    {
        // Same layout as ZALMERIO_PINGCE, but with its own port and a plain 1.0.0 ResVersion.
        DataNode node = DataNode.Create(ServerInfoType.ZALMERIO_OUT);
        node.AddModule(DataModule.Create("Extend").AddData("IgnorePlatform", "true"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "203.0.113.20").AddData("ServerPort", "4311")
                .AddData("Version", "1.0.0").AddData("ResVersion", "1.0.0"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "zalmerio").AddData("Class", "Sdkjzwl"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "kj"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://203.0.113.20/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://203.0.113.20/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://203.0.113.20/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://203.0.113.20/web/order"))
            .AddModule(DataModule.Create("NolifyInfo").AddData("Url", "http://203.0.113.20/ms/platUser/register"))
            .AddModule(DataModule.Create("LeaveMessage").AddData("Url", "http://203.0.113.20/web/playerMsg/add"))
            .AddModule(DataModule.Create("Statistics").AddData("Url", "http://203.0.113.20/ms_web/login/step/statistics"))
            .AddModule(DataModule.Create("ErrorReport").AddData("Url", "http://203.0.113.20/ms_web/game/client/error"))
            .AddModule(DataModule.Create("PaySign").AddData("Url", "http://203.0.113.20/web/sign"))
            .AddModule(DataModule.Create("check_version_url").AddData("Url", "http://203.0.113.20/ms_web/server/getVersion"))
            .AddModule(DataModule.Create("Game").AddData("Url", "bz"))
            .AddModule(DataModule.Create("ServerAreaID").AddData("Url", "0"))
            ;

        return node;
    }


    static DataNode UC_RELEASE()
    {
        // Same module keys as ZALMERIO_OUT, but with its own login host and port, one content host
        // for Resource, APK and Voice, version 1.1.0 and Game value xjcq.
        DataNode node = DataNode.Create(ServerInfoType.UC_RELEASE);
        node.AddModule(DataModule.Create("Extend").AddData("IgnorePlatform", "true"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "login.publisher-c.example").AddData("ServerPort", "7601")
                .AddData("Version", "1.1.0").AddData("ResVersion", "1.1.0"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "zalmerio").AddData("Class", "Sdkjzwl"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "kj"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://cdn.publisher-b.example/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://cdn.publisher-b.example/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://cdn.publisher-b.example/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://203.0.113.20/web/order"))
            .AddModule(DataModule.Create("NolifyInfo").AddData("Url", "http://203.0.113.20/ms/platUser/register"))
            .AddModule(DataModule.Create("LeaveMessage").AddData("Url", "http://203.0.113.20/web/playerMsg/add"))
            .AddModule(DataModule.Create("Statistics").AddData("Url", "http://203.0.113.20/ms_web/login/step/statistics"))
            .AddModule(DataModule.Create("ErrorReport").AddData("Url", "http://203.0.113.20/ms_web/game/client/error"))
            .AddModule(DataModule.Create("PaySign").AddData("Url", "http://203.0.113.20/web/sign"))
            .AddModule(DataModule.Create("check_version_url").AddData("Url", "http://203.0.113.20/ms_web/server/getVersion"))
            .AddModule(DataModule.Create("Game").AddData("Url", "xjcq"))
            .AddModule(DataModule.Create("ServerAreaID").AddData("Url", "0"))
            ;
        return node;
    }

    /// <summary>
    /// 普通i4
    /// </summary>
    /// <returns></returns>
    static DataNode PT()
    {
        // PT and WYR have no Extend module, so IsIgnorePlatform returns false while either is
        // selected. They carry only Server, SDK, Agent, Resource, APK, Voice and Pay.
        DataNode node = DataNode.Create(ServerInfoType.PT);
        node.AddModule(DataModule.Create("Server").AddData("ServerName", "account.game-a.example").AddData("ServerPort", "9999")
            .AddData("Version", "0.0").AddData("ResVersion", "2.0"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "pt").AddData("Class", "Sdkpt"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "zalmerio"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://game.game-a.example/web/order"))
            ;

        return node;
    }

    /// <summary>
    /// 豌豆荚
    /// </summary>
    /// <returns></returns>
    static DataNode WYR()
    {
        // Differs from PT only in the server host and in the SDK platform and class.
        DataNode node = DataNode.Create(ServerInfoType.WYR);
        node.AddModule(DataModule.Create("Server").AddData("ServerName", "game2.game-a.example").AddData("ServerPort", "9999")
            .AddData("Version", "0.0").AddData("ResVersion", "2.0"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "83wan").AddData("Class", "Sdk83wan"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "zalmerio"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://game.game-a.example/web/order"))
            ;

        return node;
    }



    /// <summary>
    /// 作为测试服使用
    /// </summary>
    /// <returns></returns>
    static DataNode TEST()
    {
        // APK, Voice and Pay use the same hosts as the PT setup, while the server, SDK platform
        // and Resource values are this setup's own.
        DataNode node = DataNode.Create(ServerInfoType.TEST);
        node.AddModule(DataModule.Create("Extend").AddData("IgnorePlatform","true"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "203.0.113.30").AddData("ServerPort", "7301")
            .AddData("Version", "3.0").AddData("ResVersion", "0.3"))
            .AddModule(DataModule.Create("SDK").AddData("Platform", "ceshijzwl").AddData("Class", "Sdkjzwl"))
            .AddModule(DataModule.Create("Agent").AddData("AgentID", "zalmerio"))
            .AddModule(DataModule.Create("Resource").AddData("Url", "http://192.168.1.220:80/"))
            .AddModule(DataModule.Create("APK").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("Voice").AddData("Url", "http://cdn.game-a.example/"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://game.game-a.example/web/order"))
            .AddModule(DataModule.Create("NolifyInfo").AddData("Url", "http://192.168.1.94:8080/ms/platUser/register"))
            .AddModule(DataModule.Create("Pay").AddData("Url", "http://game.game-a.example/web/order"));
            ;

        return node;
    }

    /// <summary>
    /// Overrides the base type's hook with a fixed Java class name.
    /// </summary>
    protected override string GetJavaClass()
    {
        return "com.zalmerio.common.ServerInfo";
    }

    /// <summary>
    /// 是否忽略平台
    /// </summary>
    /// <returns></returns>
    internal static bool IsIgnorePlatform()
    {
        // Returns false when nothing is selected, when the node has no Extend module (as with PT
        // and WYR), or when the flag is missing.
        if (curDataNode == null)
        {
            return false;
        }
        DataModule extendModule = curDataNode.GetModule("Extend");
        if(extendModule == null)
        {
            return false;
        }
        string flag = extendModule.GetData("IgnorePlatform");

        if(flag == null)
        {
            return false;
        }

        // String.Equals is ordinal and case-sensitive, so only the exact text true counts; True or
        // TRUE give false.
        return flag.Equals("true");
    }
}
