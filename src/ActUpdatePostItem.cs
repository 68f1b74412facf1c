/*
 * Fills one announcement item with a title, an optional coloured time and a body built from the
 * config's content strings, then reports a layout gap measured from the two labels.
 */
using UnityEngine;

public class ActUpdatePostItem : MonoBehaviour
{
    public UILabel nTitleText;
    public UILabel nContentText;
    public void SetInfo(int type, int index, Config.PostContentIdConfig cfg, out float gap)
    {

        string title = cfg.contentTitle;
        // A contentTime of exactly "0" appends no time; any other value is added after a
        // full-width colon, inside an NGUI colour tag.
        if (cfg.contentTime != "0")
        {
            title = cfg.contentTitle + "：" + "[A0F2A4]" + cfg.contentTime + "[-]";
        }
        nTitleText.text = title;
        string c = string.Empty;
        string ret = string.Empty;
        for (int j = 0; j < cfg.detilContent.Count; j++)
        {
            // Every branch of the switch appends the same text, so each entry adds its split lines
            // plus one more newline; for example, entries "a@nb" and "c" give "a\nb\n\nc\n\n".
            ret = spiltContent(cfg.detilContent[j]) + "\n";
            switch (type)
            {
                case 4:
                    c = c + ret;
                    break;
                case 5:
                    c = c + ret;
                    break;
                default:
                    c = c + ret;
                    break;
            }
        }
        nContentText.text = c;
        // Read after both texts are set, from each label's drawingDimensions.y, with a fixed 65
        // added.
        gap = nTitleText.drawingDimensions.y - nContentText.drawingDimensions.y + 65;
    }
    private string spiltContent(string content)
    {
        string ret = string.Empty;
        // The string is split at every "@n" marker, and empty pieces
        // are dropped. Each piece becomes its own line.
        string[] c = content.Split(new string[] { "@n" }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string str in c)
        {
            ret += (str + "\n");
        }
        return ret;
    }
}
