/*
 * Shows the scene name that a map transfer leads to, and keeps that label active only while this
 * object's renderer is visible to a camera.
 */
using UnityEngine;
using PrireLin.Managers;
using Config;

public class MapTransferView : MonoBehaviour
{
    public UILabel TxtToMapName;
    public void SetData(int transferID)
    {
        TxtToMapName.text = ManagerTemplate<MapSceneManager>.instance.getMapTransformInfo(transferID).sceneName;
    }

    void OnBecameVisible()
    {
        TxtToMapName.gameObject.SetActive(true);
    }

    void OnBecameInvisible()
    {
        TxtToMapName.gameObject.SetActive(false);
    }

}
