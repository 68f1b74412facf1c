/*
 * On Start, asks the dynamic font to rasterize every character in the assigned text asset.
 */
using UnityEngine;

public class DynamicFontFixer : MonoBehaviour
{
	public Font font;
	public TextAsset text;

	static bool isFixed = false;

	void Start()
	{
		DynamicFontProblemFix();
	}

	void DynamicFontProblemFix()
	{
		font.RequestCharactersInTexture(text.text);
	}
}
