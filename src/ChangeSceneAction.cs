/*
 * Keeps the data it was given and removes itself from the tick list on its first Update, doing
 * nothing else.
 */
using PrireLin;
using PrireLin.Interfaces;
using PrireLin.Loader;

public class ChangeSceneAction : ITickObject
{
    public ChangeSceneAction(object data)
    {
        this._data = data;
    }

    public void Update()
    {
        ZALMERIOBaseEngine.RemoveTickObject(this);
    }

    private object _data;
}
