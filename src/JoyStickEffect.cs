/*
 * Draws a moving thumb sprite on the player's EasyJoystick. Instance attaches this component to
 * the joystick object when none exists. Initialize clones the dead-zone sprite into a half-scale
 * copy, removes the original sprite, takes the radii from the joystick zone and subscribes to the
 * joystick's static events. Touch and move events turn tracking on, end events turn it off, and
 * each event copies the joystick axis and repositions the copy. OnDestroy clears the singleton and
 * unsubscribes the same five handlers.
 */
using UnityEngine;



public class JoyStickEffect : MonoBehaviour {

    static JoyStickEffect gInstance;

    bool mIsTrack = false;
    //偏移量
    Vector3 mPositionOffsetPos = Vector3.zero;
    //半径最长
    float mRaidoMax = 0f;
    //半径最短
    float mRaidoMin = 0f;
    //半径的缩放比例
    float mRadioScale = 0.5f;
    //半径差越
    float mRaidoMaxOffset = 0f;
    //触发摇杆的点
    Vector3 mTouchOriginPoint = Vector3.zero;
    //摇杆操作方位 
    Vector2 mMoveAxis = Vector2.zero;
    //摇杆本体 
    UISprite mSpriteFrameSrc = null;
    //摇杆动感部分
    UISprite mSpriteFrameDst = null;

    /// <summary>
    /// On an active object, AddComponent runs Awake right away, which sets gInstance, so the new
    /// component is returned. The result is null when the input manager has no joystick.
    /// </summary>
    public static JoyStickEffect Instance()
    {
        if (gInstance == null)
        {
            EasyJoystick joyStick = ManagerTemplate<PlayerInputManager>.instance.joy;
            if (joyStick != null)
            {
                JoyStickEffect jse = joyStick.gameObject.AddComponent<JoyStickEffect>();
                jse.Initialize(joyStick);
            }
        }
        return gInstance;
    }

    void Awake()
    {
        gInstance = this;
    }

    void Start() {
    }

    void OnDestroy()
    {
        gInstance = null;
        EasyJoystick.On_JoystickTouchStart -= OnJoystickTouchStart;
        EasyJoystick.On_JoystickMoveStart -= OnJoystickTouchStart;
        EasyJoystick.On_JoystickMove -= OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= OnJoystickTouchEnd;
        EasyJoystick.On_JoystickTouchUp -= OnJoystickTouchEnd;
    }

    void Initialize(EasyJoystick joyStick)
    {
        mSpriteFrameSrc = joyStick.deadZoneMask.GetComponent<UISprite>();
        GameObject objSpriteFrame = new GameObject();
        mSpriteFrameDst = objSpriteFrame.AddComponent<UISprite>();
        mSpriteFrameDst.atlas = mSpriteFrameSrc.atlas;
        mSpriteFrameDst.spriteName = mSpriteFrameSrc.spriteName;
        mSpriteFrameDst.MakePixelPerfect();
        objSpriteFrame.transform.parent = mSpriteFrameSrc.transform.parent;
        objSpriteFrame.transform.localPosition = Vector3.zero;
        objSpriteFrame.transform.localEulerAngles = Vector3.zero;
        // The copy is scaled by mRadioScale (0.5), matching the inner radius computed below.
        objSpriteFrame.transform.localScale = new Vector3(mRadioScale, mRadioScale, 1f);
        objSpriteFrame.SetActive(false);

        NGUITools.Destroy(mSpriteFrameSrc);
        for (int i = 0; i < mSpriteFrameSrc.transform.childCount; ++i)
        {
            NGUITools.Destroy(mSpriteFrameSrc.transform.GetChild(0));
        }
        joyStick.areaTexture = null;

        // Example: with ZoneRadius 100, the max radius is 100, the min 50 and the difference 50.
        // On a 1280x720 screen, the screen offset is (-640, -360) plus (-105, -45), giving (-745,
        // -405).
        mRaidoMax = joyStick.ZoneRadius;
        mRaidoMin = mRaidoMax * mRadioScale;
        mRaidoMaxOffset = mRaidoMax - mRaidoMin;
        mPositionOffsetPos = new Vector3(-Screen.width / 2.0f, -Screen.height / 2.0f, 0.0f);
        mPositionOffsetPos += new Vector3(-mRaidoMax - 5f, -mRaidoMin + 5f, 0);
        EasyJoystick.On_JoystickTouchStart += OnJoystickTouchStart;
        EasyJoystick.On_JoystickMoveStart += OnJoystickTouchStart;
        EasyJoystick.On_JoystickMove += OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd += OnJoystickTouchEnd;
        EasyJoystick.On_JoystickTouchUp += OnJoystickTouchEnd;
    }

    private void UpdateRockerSpriteFrame()
    {
        mSpriteFrameDst.gameObject.SetActive(mIsTrack);
        if (!mIsTrack)
        {
            mMoveAxis = Vector2.zero;
            mSpriteFrameDst.transform.localPosition = Vector3.zero;
        }
        else
        {
            Vector3 offsetPos = Vector3.zero;
            // Inside an axis length of 1 - mRadioScale (0.5), the thumb follows the axis scaled by
            // the max radius. Beyond it, the axis is clamped to length 0.5. With max 100, axis
            // (0.3, 0.4) gives (30, 40), and axis (0.6, 0.8) is also clamped to (30, 40).
            float sqrOffsetDis = 1f - mRadioScale;
            sqrOffsetDis = sqrOffsetDis * sqrOffsetDis;
            if (mMoveAxis.sqrMagnitude <= sqrOffsetDis)
            {
                offsetPos.x = mRaidoMax * mMoveAxis.x;
                offsetPos.y = mRaidoMax * mMoveAxis.y;
            }
            else
            {
                float lidangeOffset = 1f - mRadioScale;
                float magnitude = mMoveAxis.magnitude;
                float xishu_x = mMoveAxis.x * lidangeOffset / magnitude;
                float xishu_y = mMoveAxis.y * lidangeOffset / magnitude;
                offsetPos.x = mRaidoMax * xishu_x;
                offsetPos.y = mRaidoMax * xishu_y;
            }
            mSpriteFrameDst.transform.localPosition = offsetPos + mTouchOriginPoint + mPositionOffsetPos;
        }
    }
    /// <summary>
    /// Switching tracking on with no stored origin captures the mouse position only if the left
    /// button went down this frame; otherwise tracking stays off. Any other change of state clears
    /// the origin. The axis is copied and the sprite updated on every event, even when the state
    /// did not change.
    /// </summary>
    void SetTrackEnable(bool isEnable, MovingJoystick move)
    {
        if (mIsTrack != isEnable)
        {
            mIsTrack = isEnable;
            if (isEnable && mTouchOriginPoint == Vector3.zero)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    mTouchOriginPoint = Input.mousePosition;
                }
                else{
                    mIsTrack = false;
                }
            }
            else
            {
                mTouchOriginPoint = Vector3.zero;
            }

        }
        mMoveAxis = move.joystickAxis;
        UpdateRockerSpriteFrame();
    }
    void OnJoystickTouchStart(MovingJoystick move)
    {
        SetTrackEnable(true, move);
    }

    void OnJoystickMove(MovingJoystick move)
    {
        SetTrackEnable(true, move);
    }

    void OnJoystickTouchEnd(MovingJoystick move)
    {
        SetTrackEnable(false, move);
    }
}
