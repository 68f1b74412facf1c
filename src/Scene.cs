/*
 * Scene subclass that finds and caches the game's cameras and UI layers. Each layer getter calls
 * _InitLayer when its field is null. _InitLayer scans all cameras by tag, fills the 2D UI and
 * login fields, and builds a cache transform under uiLayer. Clear only drops the references.
 * TransferPositionFromCameraA2CameraB places an object so that it appears in camera B where
 * another object appears in camera A.
 */
using UnityEngine;

public class Scene : PrireLin.Utilities.Scene
{
    public Camera mCamera;
    public UIAnchor root;
    public Transform uiLayer;

    private Transform _uiCacheLayer;
    private Camera _uiCamera2D;
    private Transform _uiLayer2D;
    private Camera _loginCamera;
    private Transform _loginLayer;


    public Scene()
    {

    }

    public static Scene Instance
    {
        get
        {
            // Uses an 'as' cast, so this is null when the base instance is not this Scene type.
            return PrireLin.Utilities.Scene.instance as Scene;
        }
    }
    public Transform uiCacheLayer
    {
        get
        {
            if (_uiCacheLayer == null)
            {
                // _InitLayer fills every field at once, not just this one.
                _InitLayer();
            }
            return _uiCacheLayer;
        }
    }

    public Camera uiCamera2D
    {
        get
        {
            if (_uiCamera2D == null)
            {
                _InitLayer();
            }
            return _uiCamera2D;
        }
    }

    public Transform uiLayer2D
    {
        get
        {
            if (_uiLayer2D == null)
            {
                _InitLayer();
            }
            return _uiLayer2D;
        }
    }

    public Camera loginCamera
    {
        get
        {
            if (_loginCamera == null)
            {
                _InitLayer();
            }
            return _loginCamera;
        }
    }

    public Transform loginLayer
    {
        get
        {
            if (_loginLayer == null)
            {
                _InitLayer();
            }
            return _loginLayer;
        }
    }

    public void Clear()
    {
        mCamera = null;
        root = null;
        uiLayer = null;
        _uiCacheLayer = null;
        _uiCamera2D = null;
        _uiLayer2D = null;
        _loginCamera = null;
        // References are dropped, not destroyed, so the next getter call rescans.
        _loginLayer = null;
    }

    protected override void _InitLayer()
    {
        mCamera = Camera.main;

        Camera[] cameras = Camera.allCameras;
        foreach (Camera camera in cameras)
        {
            if (camera.gameObject.tag == "UICamera2D")
            {
                _uiCamera2D = camera;
                // The 2D UI layer is the camera's first child; GetChild throws if the camera has
                // no children.
                _uiLayer2D = _uiCamera2D.transform.GetChild(0);
            }

            if (camera.gameObject.tag == "LoginCamera")
            {
                _loginCamera = camera;
                for (int i = 0; i < _loginCamera.transform.childCount; i++)
                {
                    Transform childObject = _loginCamera.transform.GetChild(i);
                    // The first child, in child order, that is named Panel or carries a UIAnchor
                    // becomes the login layer.
                    if (childObject.name == "Panel")
                    {
                        _loginLayer = childObject;
                        break;
                    }
                    if (childObject.GetComponent<UIAnchor>() != null)
                    {
                        _loginLayer = childObject;
                        break;
                    }
                }
            }
        }

        // A new cache object is created on each call.
        _uiCacheLayer = new GameObject().transform;
        _uiCacheLayer.transform.name = "CachePrefabTransform";
        _uiCacheLayer.transform.parent = uiLayer;
        // Placed 10000 units along local -x from uiLayer's origin.
        _uiCacheLayer.transform.localPosition = new Vector3(-10000.0f, 0.0f, 0.0f);
        _uiCacheLayer.transform.localEulerAngles = Vector3.zero;
        _uiCacheLayer.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 某个摄像机里的物体在另一个摄像机里显示位置
    /// 如摄像机A里有个物体，要放置到摄像机B里面与摄像机A里物体的相对位置
    /// 如有坦克模型在摄像机A里，现在要让摄像机B正好出现在相对坦克模型相同的位置
    /// </summary>
    public void TransferPositionFromCameraA2CameraB(Camera cameraA, GameObject gameobjectA, Camera cameraB, GameObject gameobjectB)
    {
        TransferPositionFromCameraA2CameraB(cameraA, gameobjectA.transform, cameraB, gameobjectB.transform);
    }

    public void TransferPositionFromCameraA2CameraB(Camera cameraA, Transform transformA, Camera cameraB, Transform transformB)
    {
        // Viewport coordinates run from 0 to 1 across the view, so an object at A's centre gives
        // (0.5,0.5) and lands at B's centre; z is the depth in A, reused as the distance from B.
        Vector3 viewPos = cameraA.WorldToViewportPoint(transformA.position);
        Vector3 newObjectPos = cameraB.ViewportToWorldPoint(viewPos);
        transformB.position = newObjectPos;
        Vector3 pos = transformB.localPosition;
        // Local z is forced to 0 so the object lies in its parent's plane.
        pos.z = 0.0f;
        transformB.localPosition = pos;
    }
}
