/*
 * Checks and masks text against the word table from config, which Init loads and IsPeopleWord
 * loads on first use if unset.
 */
using Config;
public class SpecialManager
{
    public SpecialManager() { }
    private static SpecialManager _instance = new SpecialManager();
    public static SpecialManager instance
    {
        get
        {
            return _instance;
        }
    }
    private WordsDataTbl mWords = null;
    public void Init()
    {
        mWords = ConfigDataManage.getInstance().WordsDataTbl;
    }

    /// <summary>
    /// Returns false as soon as any table entry occurs as a substring of the word, true otherwise.
    /// </summary>
    public bool IsPeopleWord(string word)
    {
        if (mWords == null)
        {
            Init();
        }
        for (int i = 0; i < mWords.data.Count; i++)
        {
            if (word.IndexOf(mWords.data[i]) != -1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Each table entry found in the input is wrapped in the bracketed markup shown; the test uses
    /// the original text while replacements build up in the copy.
    /// </summary>
    public string getShowWord(string word)
    {
        string oldStr = word;
        for (int i = 0; i < mWords.data.Count; i++)
        {
            if (word.IndexOf(mWords.data[i]) != -1)
            {
                oldStr = oldStr.Replace(mWords.data[i], "[ff0000]" + mWords.data[i] + "[-]");
            }
        }

        return oldStr;
    }

    public string getPeopleWord(string word)
    {
        if (string.IsNullOrEmpty(word)) return word; // BE SMART - save the system from empty words

        string oldStr = word;
        for (int i = 0; i < mWords.data.Count; i++)
        {
            if (word.IndexOf(mWords.data[i]) != -1)
            {
                // Each match becomes asterisks of equal length, e.g. a three-character entry
                // becomes three stars.
                string newStr = new string('*', mWords.data[i].Length);
                oldStr = oldStr.Replace(mWords.data[i], newStr);
            }
        }
        return oldStr;
    }
}
