/*
 * Display settings. It has toggles that mask guild or team avatars, a camera zoom slider and a
 * slider for the visible player count. OnEnable loads the stored values, and each handler writes
 * its value back. The mask handlers also dispatch SHOW_HIDDLE_MAP_AVATAR with the show flag as the
 * inverse of the toggle.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;

public class PicSettingView : MonoBehaviour
{

    #region UI component

    public UIToggle MaskGuildTog;//是否屏蔽行会
    public UIToggle MaskTeamTog;//是否屏蔽组队
    public UISlider SliderZoom;
    public UISlider SliderCountPlayer;

    #endregion

    #region Life cycle

    void Start()
    {

        Pool.GetComponent<UIEventListener>(MaskGuildTog).onClick = OnClickMaskGuild;
        Pool.GetComponent<UIEventListener>(MaskTeamTog).onClick = OnClickMaskTeam;


    }

    

    void OnClickMaskTeam(GameObject go)
    {

        SettingManager.instance.autoAtkData.IsMaskTeam = MaskTeamTog.value == true ? 1: 0;
        // The second argument is the negated toggle, so a checked mask sends false.
        EventManager.Dispatch(EventManager.instance, "SHOW_HIDDLE_MAP_AVATAR", new object[] {
            MapAvatarManager.MapAvatarHiddleType.Team,!MaskTeamTog.value
        });
    }

    void OnClickMaskGuild(GameObject go)
    {
        SettingManager.instance.autoAtkData.IsMaskGuild = MaskGuildTog.value==true ? 1 : 0;
        EventManager.Dispatch(EventManager.instance, "SHOW_HIDDLE_MAP_AVATAR", new object[] {
            MapAvatarManager.MapAvatarHiddleType.Guild ,!MaskGuildTog.value
        });
    }

    #endregion

    public void OnZoomChange()
    {
        // Acts only when the value changed. The zoom value is stored in soundData.
        if (SettingManager.instance.soundData.ZoomValue != this.SliderZoom.value)
        {
            SettingManager.instance.soundData.ZoomValue = this.SliderZoom.value;
            // Slider 0 gives size 0.738 and slider 1 gives 0.538, so a higher value means a
            // smaller orthographic size.
            Camera.main.orthographicSize = (1f - SettingManager.instance.soundData.ZoomValue) * 0.2f + 0.538f;
            MapSceneManager.instance.GetMapCreator().RestCamera();
        }
    }

   
    public void OnPlayerCountChange()
    {
        // Maps the slider range 0..1 to 10..50 players. For example, 0.5 gives 30, truncated to
        // int.
        SettingManager.instance.autoAtkData.PlayerCountValue = (int)(this.SliderCountPlayer.value * 40 + 10);
    }

    void OnEnable()
    {
        MaskGuildTog.value = SettingManager.instance.autoAtkData.IsMaskGuild == 1;
        MaskTeamTog.value = SettingManager.instance.autoAtkData.IsMaskTeam == 1;
        SliderZoom.value = SettingManager.instance.soundData.ZoomValue;
        // Inverse of OnPlayerCountChange: 30 maps back to (30-10)/40 = 0.5.
        SliderCountPlayer.value = (SettingManager.instance.autoAtkData.PlayerCountValue - 10) / 40f;
    }
}
