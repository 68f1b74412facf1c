/*
 * Keeps the local account record and persists it through StateStorage under SAVE_KEY. Init builds
 * a fresh record keyed by the device ID. Load replaces it with stored data when there is any, and
 * otherwise saves the current record if one exists.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class LocalDataManager : MonoBehaviour
{
    public const string SAVE_KEY = "LocalAccountData";
    public LocalData localdata = null;

    bool _isLoadedData = false;
    public bool IsLoadedData { get { return _isLoadedData; } }

    XmlSaver xs = new XmlSaver();

    public void Init()
    {
        localdata = new LocalData();
        localdata.key = ManagerTemplate<SDKManager>.instance.GetDeviceID();
    }

    public void Save()
    {
        StateStorage.SaveData<LocalData>(SAVE_KEY, localdata);
    }


    public void Load()
    {
        // Marked as loaded before reading, so IsLoadedData is true even when loading fails.
        this._isLoadedData = true;
        try
        {
            if (StateStorage.HasData(SAVE_KEY))
            {              
                this.localdata = StateStorage.LoadData<LocalData>(SAVE_KEY);
            }
            else
            {
                if (this.localdata != null)
                {
                    this.Save();
                }
            }
        }
        catch (Exception)
        {
            // If reading fails, the stored data is erased, and localdata keeps its previous value.
            StateStorage.ClearData(SAVE_KEY);
        }
    }



}
