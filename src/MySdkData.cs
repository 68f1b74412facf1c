/*
 * Builds an '&'-joined string: Add("a","1",true) then Add("b","2") gives "1&2", since only values
 * are appended, and getMianString returns it.
 */
using UnityEngine;

public class MySdkData
{
    private string mData=string.Empty;
    public MySdkData()
    {

    }

    public void Add(string key, string valule, bool isStart=false)
    {
        if(!isStart)
        {
            mData += "&";
        }
        mData += valule;
    }

    public string getMianString()
    {
        return mData;
    }
}
