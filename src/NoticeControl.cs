/*
 * On start, downloads an XML file from a fixed address and parses it into an XmlDocument. The
 * request is disposed whether or not parsing succeeds.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;

public class NoticeControl : MonoBehaviour {
	
	private static string versionFilePath = "http://192.168.1.31:8088/version.xml";
	void Start () {
		StartCoroutine (_LoadVersionFile());
	}
	
	private IEnumerator _LoadVersionFile()
	{
		WWW w = new WWW(versionFilePath + "?" + Time.deltaTime);
		yield return w;
		try
		{
			if (w.isDone && String.IsNullOrEmpty(w.error))
			{
				XmlDocument xdoc = new XmlDocument();
				xdoc.LoadXml(w.text);
			}
		}
		catch (UnityException e)
		{
			JZLog.Log (e);
		}finally
		{
			w.Dispose();
		}
	}
}
