/*
 * Loads the current scene's map settings when constructed. It reads the "cfg_scene" XML and finds
 * the scene whose id attribute equals MapSceneManager.curMapID. It then loads the mask document
 * named "mapMask" followed by that scene's mask_id. Size, grid, camera and image-tiling values are
 * parsed from the mask document's body element into public fields, and the mask and cover lists
 * are split on commas. A missing scene or body child element makes the constructor throw, because
 * each selected node is used without a null check.
 */
using System;
using System.Xml;
using System.Globalization;
using PrireLin.Loader;
using Config;

public class MapData
{
	/// <summary>
	/// 初始化地图背景的数据
	/// </summary>
	public MapData()
	{
		string text = AssetsLoader.Get("cfg_scene").GetText();
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(text);
		XmlElement documentElement = xmlDocument.DocumentElement;
		// The map id is spliced into the XPath. For example, curMapID 1001 gives
		// /root/scene[@id="1001"].
		XmlElement xmlElement = (XmlElement)documentElement.SelectSingleNode("/root/scene[@id=\"" + MapSceneManager.curMapID + "\"]");
		// The asset name is built from mask_id. For example, mask_id "3" loads "mapMask3".
		string directAssets = AssetsLoader.Get("mapMask" + xmlElement.GetAttribute("mask_id")).GetText();
		XmlDocument xmlDocument2 = new XmlDocument();
		xmlDocument2.LoadXml(directAssets);
		this.maskID = int.Parse(xmlElement.GetAttribute("mask_id"));
		// mapID is read from the mask document's own id element, not from curMapID.
		this.mapID = int.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("id").InnerText);
		this.mapName = xmlDocument2.SelectSingleNode("body").SelectSingleNode("name").InnerText;
		// float.Parse uses the invariant culture, so decimal values in the XML use a dot separator.
		this.minCameraY = float.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("minCameraY").InnerText, CultureInfo.InvariantCulture);
		this.maxCameraX = float.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("maxCameraX").InnerText, CultureInfo.InvariantCulture);
		// int.Parse throws FormatException on empty or non-numeric text.
		this.bgWidth = int.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("width").InnerText);
		this.bgHeight = int.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("height").InnerText);
		this.row = int.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("row").InnerText);
		this.column = int.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("column").InnerText);
		this.imgRowNum = int.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("imgRowNum").InnerText);
		this.imgColumnNum = int.Parse(xmlDocument2.SelectSingleNode("body").SelectSingleNode("imgColumnNum").InnerText);
		string innerText = xmlDocument2.SelectSingleNode("body").SelectSingleNode("mask").InnerText;
		string innerText2 = xmlDocument2.SelectSingleNode("body").SelectSingleNode("cover").InnerText;
		// Split keeps empty entries. For example, "1,,2" gives three strings, the middle one
		// empty, and a trailing comma adds an empty last entry.
		this.maskData = innerText.Split(new char[]
		{
			','
		});
		this.coverData = innerText2.Split(new char[]
		{
			','
		});
	}

	public int mapID;
	public int maskID;
	public string mapName;
	public int bgWidth;
	public int bgHeight;
	public int row;
	public int column;
	public int imgRowNum;
	public int imgColumnNum;
	/// <summary>
	/// Mask entries are kept as raw strings; they are not parsed here.
	/// </summary>
	public string[] maskData;
	public string[] coverData;
	public float minCameraY;
	public float maxCameraX;
}
