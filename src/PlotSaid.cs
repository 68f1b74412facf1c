/*
 * Fills a dialogue bubble with the speaker's name, text and portrait sprite.
 */
using UnityEngine;

public class PlotSaid :MonoBehaviour
{
	public UILabel nRoleName;
	public UILabel nSaidLab;
	public UISprite nRoleSpr;
	
	public void setInfo(string name, string said, string roleSpr)
	{
		nRoleName.text = name;
		nSaidLab.text = said;
		nRoleSpr.spriteName = roleSpr;
	}
}
