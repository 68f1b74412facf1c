/*
 * Keeps XML-serializable objects in PlayerPrefs under a string key. SaveData and LoadData are
 * inverse steps, so a value must be loaded with the same T it was saved with.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;


public class StateStorage
{

    public static T LoadData<T>(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            XmlSerializer formatter = new XmlSerializer(typeof(T));
            string encodedXml = PlayerPrefs.GetString(key);
            byte[] bin = Convert.FromBase64String(encodedXml);
            string xml = System.Text.Encoding.UTF8.GetString(bin);
            StringReader reader = new StringReader(xml);
            return (T)formatter.Deserialize(reader);
        }

        // A missing key returns default(T), which is null for reference types, instead of
        // throwing.
        return default(T);

    }

    /*
    转换步骤：序列化对象 -> utf8编码 -> base64转换 -> 保存到playerprefs中
    取出步骤: 从playerprefs取出base64串 -> 转换为utf8编码 -> 反序列化对象        
    */

    public static bool HasData(string key)
    {
        // A key holding an empty string counts as having no data.
        return PlayerPrefs.HasKey(key) && !string.IsNullOrEmpty(PlayerPrefs.GetString(key));
    }

    public static void SaveData<T>(string key, T source)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, source);

        byte[] binary = System.Text.Encoding.UTF8.GetBytes(writer.ToString());
        // Overwrites any earlier value under the same key.
        PlayerPrefs.SetString(key, System.Convert.ToBase64String(binary, 0, binary.Length));
    }


    public static void ClearData(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }




}
