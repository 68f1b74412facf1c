/*
 * System settings. OnEnable loads the music, sound and voice sliders, and each change handler
 * stores a new value and dispatches UPDATE_SOUND_SETTING. Buttons switch role, exit the game, open
 * the community entry and open the SDK user center, which shows only when IsKuaifaSDK is true.
 * Awake hides the community button and moves the exit button into its place.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;

public class SysSettingView : MonoBehaviour
{

    #region UI component

    public UIButton BtnNewAvatar;//换角色
    public UIButton BtnExitGame;//退出游戏
    public UIButton BtnGotoGroup;
    public UIButton BtnKuaifa;//快发个人中心入口
    public UISlider SliderMusic;
    public UISlider SliderSound;
    public UISlider SliderVoice;

    #endregion

    #region Life cycle

    void Awake()
    {
        BtnGotoGroup.gameObject.SetActive (false);
        // The exit button takes the position of the hidden community button.
        BtnExitGame.gameObject.transform.localPosition = BtnGotoGroup.gameObject.transform.localPosition;
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(BtnExitGame).onClick = OnClickExit;
        Pool.GetComponent<UIEventListener>(BtnNewAvatar).onClick = OnClickNew;
        Pool.GetComponent<UIEventListener>(BtnGotoGroup).onClick = OnClickGotoGroup;
        Pool.GetComponent<UIEventListener>(BtnKuaifa).onClick = OnClickKuaifa;
        
    }

    void OnClickKuaifa(GameObject go)
    {
        SDKManager.instance.OpenUserCenter_Kuaifa();
    }

    #endregion

    public void OnMusicChange()
    {
        // Stores and notifies only on a real change, so setting the same value in OnEnable sends
        // no event.
        if (SettingManager.instance.soundData.MusicValue != this.SliderMusic.value)
        {
            SettingManager.instance.soundData.MusicValue = this.SliderMusic.value;
            EventManager.instance.DispatchEvent(MusicManager.instance, "UPDATE_SOUND_SETTING");
        }
    }
    public void OnSoundChange()
    {
        if (SettingManager.instance.soundData.SoundValue != this.SliderSound.value)
        {
            SettingManager.instance.soundData.SoundValue = this.SliderSound.value;
            EventManager.instance.DispatchEvent(MusicManager.instance, "UPDATE_SOUND_SETTING");
        }
    }
    public void OnVoiceChange()
    {
        if (SettingManager.instance.soundData.VoiceValue != this.SliderVoice.value)
        {
            SettingManager.instance.soundData.VoiceValue = this.SliderVoice.value;
            EventManager.instance.DispatchEvent(MusicManager.instance, "UPDATE_SOUND_SETTING");
        }

    }

    /// <summary>
    /// 社区入口
    /// </summary>
    /// <param name="go"></param>
    void OnClickGotoGroup(GameObject go)
    {
        
        // The community entry does nothing when the helper instance is null.
        if(IOSJailbreakSDKHelper.instance!=null)
        {
            IOSJailbreakSDKHelper.instance.Setting();
        }
    }

    void OnClickNew(GameObject go)
    {
        // The button is disabled before the state change so further clicks on it do nothing.
        BtnNewAvatar.isEnabled = false;
        StateMachine.Instance.Init<PreGameState>("SelectRole", 0.5f);
    }

    void OnClickExit(GameObject go)
    {
        // Disables the exit button, opens the close-game panel, then closes this settings panel.
        BtnExitGame.isEnabled = false;



        BackPanel._instance.OpenCloseGamePanel();


        UIManager.instance.CloseUIPanel("UI/Prefab/Setting/SettingPanel", true);



    }


    void OnEnable()
    {
        this.SliderMusic.value = SettingManager.instance.soundData.MusicValue;
        this.SliderSound.value = SettingManager.instance.soundData.SoundValue;
        this.SliderVoice.value = SettingManager.instance.soundData.VoiceValue;


        this.BtnKuaifa.gameObject.SetActive(SDKManager.instance.IsKuaifaSDK());
        

    }
}
