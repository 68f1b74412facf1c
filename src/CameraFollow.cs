/*
 * Keeps the camera on the player within the rectangle set by minXAndY and maxXAndY. Each Update
 * checks whether the player has moved more than 0.1 from LastTrackPos. If so, it restarts a
 * 0.5-second TweenPosition from the camera's current spot toward the clamped player position, and
 * LastTrackPos is set to the player's position when a tween finishes. The ResetPosition overloads
 * snap the camera at once, either to a transform or to a grid cell.
 */
using UnityEngine;
using PrireLin.Managers;

public class CameraFollow : MonoBehaviour {
    public const string PathGrid = "PathGrid";
    public float xMargin = 2f;
    public float yMargin = 2f;
    public float xSmooth = 1f;
    public float ySmooth = 1f;
    public Vector2 maxXAndY = Vector2.zero; // The maximum x and y coordinates the camera can have.
    public Vector2 minXAndY = Vector2.zero;             // The minimum x and y coordinates the camera can have.
    private Transform player;         // Reference to the player's transform.
    private GameObject pathObj;
    private TweenPosition tween;
    private bool lastTickIsChangingScene = false;
    private Vector3 LastTrackPos;
    bool running = false;
    bool tweenFinish = false;
    
    void Start()
    {
        if (null == pathObj)
            pathObj = GameObject.Find(PathGrid);
        gameObject.AddComponent<CameraShake>();
    }

    public void ResetPosition(Transform heroTransfrom, bool force = false)
    {
        player = heroTransfrom;
        float targetX = player.position.x;
        float targetY = player.position.y;

        // With bounds (0,0) to (20,10), a player at (25,-3) puts the camera at (20,0). With both
        // bounds left at zero, the camera is held at the origin.
        targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
        targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);

        transform.position = new Vector3(targetX, targetY, transform.position.z);
        LastTrackPos = transform.position;
        // Pointing both ends of an existing tween at the new spot keeps it from sliding the camera
        // back toward an old target.
        if (tween == null)
            return;
        tween.from = transform.position;
        tween.to = new Vector3(targetX, targetY, transform.position.z);
        tween.ResetToBeginning();
    }

    public void ResetPosition(Vector2 pos)
    {
        if (null == pathObj)
            pathObj = GameObject.Find(PathGrid);
        pathObj.transform.localPosition = new Vector3(0, -MapSceneManager.MapData.height,0);

        // Centres the camera on a cell. With GridWidth 32, cell (3,2) gives x 112 and y 80 above
        // the grid object, which sits at minus the map height.
        float targetX = pos.x * MapSceneManager.GridWidth + MapSceneManager.GridWidth * 0.5f;
        float targetY = pathObj.transform.position.y + pos.y * MapSceneManager.GridWidth + MapSceneManager.GridWidth * 0.5f;

        targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
        targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);

        transform.position = new Vector3(targetX, targetY, transform.position.z);
    }

    void Update()
    {
       TrackPlayer();
    }

    void TrackPlayer()
    {
        // Tracking pauses entirely while the scene is changing.
        if (MapSceneManager.IsChangingScene)
        {
            lastTickIsChangingScene = true;
            return;
        }
        if (!player)
        {
            // Without a player, the transform is picked up from the player manager and tracking
            // starts on the next frame.
            if (PlayerManager.instance.playerView)
                player = PlayerManager.instance.playerView.transform;
            return;
        }

        _CheckMove();
        
        if (PlayerManager.PlayerView.IsWalking(true))
        {
        }
    }

    void _CheckMove()
    {
        Vector3 playerPos = player.position;
        bool move = Mathf.Abs(LastTrackPos.x - playerPos.x) > 0.1 || Mathf.Abs(LastTrackPos.y - playerPos.y) > 0.1;
        if (move)
            TweenToPosition();
    }

    void TweenToPosition()
    {
        float targetX = player.position.x;
        float targetY = player.position.y;

        targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
        targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
        if (tween == null)
        {
            tween = transform.GetComponent<TweenPosition>();
            if (tween == null)
            {
                tween = transform.gameObject.AddComponent<TweenPosition>();
                tween.AddOnFinished(TweenFinish);
            }
        }
        
        tween.from = transform.position;
        tween.to = new Vector3(targetX, targetY, transform.position.z);
        tween.duration = 0.5f;
        tween.ResetToBeginning();
        tween.enabled = true;
    }

    void TweenFinish()
    {
        LastTrackPos = player.position;
    }
}
