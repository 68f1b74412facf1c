/*
 * Downloads every resource the version config marks for update and shows progress in megabytes.
 * OnEnable sums the sizes of marked entries. The update button starts loadAllUpdateResource, which
 * runs loadResource for each asset-bundle entry through the shared www field and adds to a running
 * byte total. A failed download dispatches an event this view listens for, which shows a restart
 * prompt that returns to the SDK state. When everything succeeds, the resource config and stored
 * resource version are written and a completion event fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using PrireLin;

public class VersionUpdateView : MonoBehaviour
{
    private float totalSize;
    private string totalSizeTxt;
    private float downloadSize;
    /// <summary>
    /// Bytes per megabyte (1048576). Sizes summed from the version config are divided by this for
    /// display.
    /// </summary>
    private int byteToM = 1024 *1024 ;

    public UIButton btnUpdate;
    public UIButton btnCancle;

    public UILabel txtProcess;

    public UISlider slider;

    /// <summary>
    /// Shared by both coroutines: loadResource assigns it, and loadAllUpdateResource disposes it
    /// and sets it to null after a success. A non-null value after the loop therefore marks a
    /// failure.
    /// </summary>
    private WWW www;


    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnUpdate).onClick = OnClickUpdate;
        Pool.GetComponent<UIEventListener>(btnCancle).onClick = OnClickCancle;
        EventManager.instance.AddEventListener(this, "VERSION_UPDATE_RESOURCE_FAIL", _OnVersionUpdateFail);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(this, "VERSION_UPDATE_RESOURCE_FAIL", _OnVersionUpdateFail);
        StopAllCoroutines();

    }
    void OnEnable()
    {

        foreach( KeyValuePair<string,PrireLin.Managers.Helper.VersionVO> pair in VersionManager.instance.versionConfig)
        {
            if (pair.Value.shouldUpdate)
            {
                totalSize += pair.Value.size;
            }
        }

        // After this, totalSize is in megabytes. For example, three entries of 1048576 bytes give
        // 3, shown as "0/3.00M".
        totalSize /= byteToM;

        totalSizeTxt = System.Convert.ToDouble(totalSize).ToString("0.00") + "M";

        txtProcess.text = "0/" + totalSizeTxt ;

    }

    public void OnClickUpdate(GameObject go)
    {
        btnUpdate.isEnabled = false; 
        // Started by name so it can be stopped by name. The button is disabled first so a second
        // click cannot start a parallel run.
        StartCoroutine("loadAllUpdateResource");



    }

    public void OnClickCancle(GameObject go)
    {
        gameObject.SetActive(false);
        StopAllCoroutines();
        ManagerTemplate<SDKManager>.instance.Exit();

    }

    private IEnumerator loadAllUpdateResource()
    {
        // With nothing to update, the loop is skipped and the completion steps below run straight
        // away.
        if (totalSize != 0)
        {
            foreach (string key in VersionManager.instance.versionConfig.Keys)
            {
                PrireLin.Managers.Helper.VersionVO v = VersionManager.instance.versionConfig[key];

                if (v.shouldUpdate)
                {
                    string host = PrireLin.ZALMERIOBaseEngine.HOST;
                    string fullPath = host + v.url;
                    // Only asset-bundle entries are downloaded; other entries marked for update
                    // are passed over by this loop.
                    if (v.isAssetsBundle)
                    {
                        fullPath += "?v=" + v.version;
                        yield return StartCoroutine(loadResource(fullPath, v));

                        // loadResource can return while the request is still running, so yielding
                        // the WWW here waits for it to finish.
                        yield return www;
                        
                        if (www.assetBundle != null)
                        {
                            // The bundle is unloaded at once, along with its loaded objects,
                            // leaving only the copy cached by LoadFromCacheOrDownload.
                            www.assetBundle.Unload(true);
                        }

                        if (!string.IsNullOrEmpty(www.error))
                        {
                            break;
                        }

                        // downloadSize stays in bytes while totalSize is in megabytes, so both the
                        // label and the slider divide by byteToM first. For example, 524288 bytes
                        // of a 1.00M total show "0.50/1.00M" and a slider value of 0.5.
                        downloadSize += v.size;
                        txtProcess.text = System.Convert.ToDouble(downloadSize / byteToM).ToString("0.00") + "/" +  totalSizeTxt;
                        slider.value = (downloadSize / byteToM)/totalSize;

                        if (string.IsNullOrEmpty(www.error)) {
                            www.Dispose();
                            www = null;
                        }

                        if (www != null)
                        {
                            break;
                        }
                    }

                }


            }
        }

        // Reached with a live request only after an error broke the loop. The failure event is
        // raised and the coroutine ends without saving anything.
        if (www != null)
        {
            EventManager.instance.DispatchEvent(this, "VERSION_UPDATE_RESOURCE_FAIL");
            www.Dispose();
            yield break;
        }


        // After a two-second pause, the config file and the PlayerPrefs resource version are saved
        // before the completion event, so a listener sees the new version already stored.
        yield return new WaitForSeconds(2f);
        txtProcess.text = System.Convert.ToDouble(totalSize).ToString("0.00") + "/" + totalSizeTxt;
        gameObject.SetActive(false);
        VersionManager.instance.Write(PrireLin.ZALMERIOBaseEngine.RES_CFG_NAME, VersionManager.instance.VersionContent);

        PlayerPrefs.SetString("resourceVersion", VersionManager.instance.version.ToString());

        EventManager.instance.DispatchEvent(VersionManager.instance, "VERSION_PREPARE_COMPLETE");

        yield break;




    }

    private IEnumerator loadResource(string fullPath, PrireLin.Managers.Helper.VersionVO version)
    {

        // A null entry ends the coroutine without creating a request, leaving www unchanged.
        if (version == null) {
            yield break;
        }

		if (version.isAssetsBundle)
		{
			// A positive CRC is passed so the downloaded bundle is checked against it. Otherwise
			// only the version number keys the cache entry.
			if (version.crc > 0)
			{
				www = WWW.LoadFromCacheOrDownload(fullPath, version.version, version.crc);
			}
			else
			{
				www = WWW.LoadFromCacheOrDownload(fullPath, version.version);
			}
		}
		else
		{
			www = new WWW(fullPath);
		}

        // Waits one frame. A request still in progress only updates the progress display and
        // returns, leaving the wait to the caller.
        yield return 1;

        if (www.isDone)
        {
            // Partial progress of this entry is added to the finished total. For example, a
            // 2097152-byte entry at progress 0.5 after 1048576 bytes already done shows 2.00M.
            float _downloadedSize = downloadSize + version.size * www.progress;
            float value = (_downloadedSize / byteToM);
            txtProcess.text = System.Convert.ToDouble(value).ToString("0.00") + "/" + totalSizeTxt;
            slider.value = value/totalSize;
        }
        else
        {
            float _downloadedSize = downloadSize + version.size * www.progress;
            float value = (_downloadedSize / byteToM);
            txtProcess.text = System.Convert.ToDouble(value).ToString("0.00") + "/" + totalSizeTxt;
            slider.value = value / totalSize;
            yield break;
        }
                     

        // Only a request that finished without error inside that first frame is marked as no
        // longer needing an update here.
        if (string.IsNullOrEmpty(www.error)) {
            version.shouldUpdate = false;
        }

        yield return 0;

    }

    private void _OnVersionUpdateFail(params object[] args)
    {
        // Removes itself first so a repeated failure event does not show a second prompt.
        EventManager.instance.RemoveEventListener(this, "VERSION_UPDATE_RESOURCE_FAIL", _OnVersionUpdateFail);
        PrireLin.ZALMERIOBaseEngine.instance.StopCoroutine("loadAllUpdateResource");

        // Prompt callback: closes the prompt, clears the version manager and restarts from
        // SdkState.
        System.Action<ClosePanel> cly = (e) => { e.Close (); 
                                                 VersionManager.instance.clear();
                                                 StateMachine.Instance.Init<SdkState>();
                                                };
        EventManager.instance.DispatchEvent(SocketManager.instance, "DISCONNECT_SHOW_PANEL", ClosePanel.CloseType.RestartTips, "获取资源失败", cly);
    }





}
