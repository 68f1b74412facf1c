/*
 * Holds chat message formatting settings: channel, three color strings, URL and underline flags,
 * earlier message units and an optional outline offset.
 */
using System;
using System.Collections.Generic;
public class ChatParams {
	public string  channel;
	public string  channelColor;
	public string  titleColor;
	public string  contentColor;
	public bool  enableUrl = true;
	public bool  enableUnderline;
	public List<IChatMessageUnit> old;
	public Nullable<UnityEngine.Vector2>  outlineDistance;

	public ChatParams(){}
	/// <summary>
	/// Sets only the channel and colors. enableUrl keeps its true default.
	/// </summary>
	public ChatParams(string  channel, string  channelColor, string  titleColor, string  contentColor){
		this.channel=channel;
		this.channelColor=channelColor;
		this.titleColor=titleColor;
		this.contentColor=contentColor;
	}


}
