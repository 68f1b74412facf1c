using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using UnityEngine;
using Xunit;

/// <summary>
/// The HUD's and shared dialogs' ways in, through the client's own code and the host's commands:
/// a touch on the map becomes the touch events the input manager walks on, the quick enter of a
/// reconnect finds the character after the game-server stand-in restarts, the settings panel's tabs
/// and sliders as its view wires them, and the newbie guide's done list (13080/13081).
/// </summary>
public class HudTests
{
    static void Do(string command) => Assert.Equal("ok\n", Program.Execute(command));

    /// <summary>
    /// The map scene's touch part (SceneTouchInput) under the host's `tap` and `joystick`: a tap on
    /// an avatar's box sends TOUCH_PLAYER with the avatar's object, a tap on open ground sends
    /// TOUCH_GROUND (on which PlayerInputManager walks), and a held joystick pushed away is a swipe:
    /// SWIPE_START while held, SWIPE_END with the gesture when let go.
    /// </summary>
    [Fact]
    public void TouchesOnTheMapBecomeTheGamesTouchEvents()
    {
        PlayerLoop.Reset();
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        camera.orthographic = true;
        GameObject avatar = new GameObject("Elder");
        avatar.AddComponent<PlayerVO>();
        avatar.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1f, 1f);
        avatar.transform.position = new Vector3(1f, 0f, 0f);
        new GameObject("TownScene").AddComponent<SceneTouchInput>();
        PlayerLoop.Frame();

        var heard = new List<string>();
        var args = new List<object>();
        var names = new[] { GameEvent.TOUCH_UI, GameEvent.TOUCH_PLAYER, GameEvent.TOUCH_ITEM, GameEvent.TOUCH_GROUND, GameEvent.SWIPE_START, GameEvent.SWIPE_END };
        var listeners = names.Select(n => (EventListener)(a => { heard.Add(n); args.Add(a.Length > 0 ? a[0] : null); })).ToArray();
        for (int i = 0; i < names.Length; i++)
            EventManager.instance.AddEventListener(EventManager.instance, names[i], listeners[i]);
        try
        {
            Vector3 onAvatar = camera.WorldToScreenPoint(avatar.transform.position);
            Do("tap " + (int)onAvatar.x + " " + (int)onAvatar.y);
            PlayerLoop.Frame();
            Assert.Equal(new[] { GameEvent.TOUCH_PLAYER }, heard);
            Assert.Same(avatar, args[0]);

            heard.Clear();
            Do("tap 200 600");
            PlayerLoop.Frame();
            Assert.Equal(new[] { GameEvent.TOUCH_GROUND }, heard);

            heard.Clear();
            args.Clear();
            Do("joystick 1 0");
            PlayerLoop.Frame();
            Do("joystick 0 0");
            PlayerLoop.Frame();
            Assert.Equal(new[] { GameEvent.TOUCH_GROUND, GameEvent.SWIPE_START, GameEvent.SWIPE_END }, heard);
            Gesture swipe = (Gesture)args[2];
            Assert.Equal(100f, swipe.swipeLength, 3);
            Assert.Equal(EasyTouch.SwipeType.Right, swipe.swipe);
        }
        finally
        {
            for (int i = 0; i < names.Length; i++)
                EventManager.instance.RemoveEventListener(EventManager.instance, names[i], listeners[i]);
            PlayerLoop.Reset();
        }
    }

    /// <summary>
    /// A reconnect's quick enter (10005, as GameState sends it with the key of the last enter) after
    /// the stand-in was stopped and started again with its state file: the character is found
    /// (ROLE_RIGHT, a new key); an old or wrong key is refused (LOGIN_FAILED).
    /// </summary>
    [Fact]
    public void QuickEnterAfterTheStandInRestartsFindsTheCharacter()
    {
        string dir = Path.Combine(Path.GetTempPath(), "hud-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string state = Path.Combine(dir, "accounts.json");
        using (var world = new ServerItemsTests.World("Setup"))
        {
            SocketManager.instance.Close(false);
            var log = new StringWriter();
            var first = new GameServer.Server(new GameServer.Settings { port = 0, stateFile = state }, log);
            first.Start();
            int port = first.Port;
            Connect(port);
            var center = (CenterAccountLoginResp)ServerItemsTests.World.Ask(10011, new CenterAccountLoginReq { platform = "local", account_name = "rejoin" }, 10011)[1];
            ServerItemsTests.World.Ask(10000, new AccountLoginReq { account_name = center.account, ticket = center.ticket, platform = "local" }, 10000);
            var created = (AccountEnterResp)ServerItemsTests.World.Ask(10001, new AccountCreateRoleReq { sex = 1, career = 100, user_name = "Rejoin" }, 10004)[1];
            long id = ((ChangeRoleResp)ServerItemsTests.World.Ask(10007, null, 10007)[1]).role_list.Single().user_id;

            // The connection is lost and the stand-in restarts.
            SocketManager.instance.Close(false);
            first.Stop();
            var second = new GameServer.Server(new GameServer.Settings { port = port, stateFile = state }, log);
            second.Start();
            try
            {
                Connect(port);
                var refused = (AccountEnterResp)ServerItemsTests.World.Ask(10005, new AccountQuickEnterReq { user_id = id, account_name = "rejoin", quick_login_key = "stale" }, 10004)[1];
                Assert.Equal(3, refused.code);
                var back = (AccountEnterResp)ServerItemsTests.World.Ask(10005, new AccountQuickEnterReq { user_id = id, account_name = "rejoin", quick_login_key = created.quick_login_key }, 10004)[1];
                Assert.Equal(102, back.code);
                Assert.NotEqual(created.quick_login_key, back.quick_login_key);
            }
            finally
            {
                SocketManager.instance.Close(false);
                second.Stop();
                Directory.Delete(dir, true);
            }
        }
    }

    static void Connect(int port)
    {
        SocketManager.instance.Connect("127.0.0.1", port);
        ServerItemsTests.Pump(() => SocketManager.instance.IsConnected);
    }

    /// <summary>
    /// The settings panel as the game loads it: the System page first, its music slider moved runs
    /// OnMusicChange (SettingManager keeps the volume); the auto-attack tab shows its page in place
    /// of it (the skills of the hero's career), and the pick-up tab the pick-up page.
    /// </summary>
    [Fact]
    public void SettingsTabsSwitchPagesAndTheMusicSliderSetsTheVolume()
    {
        using (var world = new ServerItemsTests.World("Tuner"))
        {
            var panel = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/Setting/SettingPanel") as GameObject).GetComponent<SettingPanelView>();
            panel.name = "SettingPanel";
            PlayerLoop.Run(2);
            Assert.True(panel.SysSettingView.gameObject.activeInHierarchy);
            Assert.False(panel.AutoATKView.gameObject.activeInHierarchy);
            Do("type " + Program.PathOf(panel.SysSettingView.SliderMusic.transform) + " 0.3");
            Assert.Equal(0.3f, SettingManager.instance.soundData.MusicValue, 3);

            Do("click " + Program.PathOf(panel.BtnAutoATK.transform));
            Assert.True(panel.AutoATKView.gameObject.activeInHierarchy);
            Assert.False(panel.SysSettingView.gameObject.activeInHierarchy);
            Do("click " + Program.PathOf(panel.PickSys.transform));
            Assert.True(panel.AutoPickSettingView.gameObject.activeInHierarchy);
            Assert.False(panel.AutoATKView.gameObject.activeInHierarchy);
        }
    }

    /// <summary>
    /// The newbie guide's records: a guide started is recorded (13080) and the list comes back
    /// (13081); on the next entry the list arrives with the hero's info (13001), so "HelloWorld"
    /// is not started again (nothing more is recorded).
    /// </summary>
    [Fact]
    public void NewbieGuideRecordComesBackOnTheNextEntry()
    {
        using (var world = new ServerItemsTests.World("Novice"))
        {
            NewbieGuideManager guides = ManagerTemplate<NewbieGuideManager>.instance;
            guides.Init();
            PlayerNewRecordDataResp heard = null;
            EventListener onList = a => heard = a[1] as PlayerNewRecordDataResp;
            ProtocolManager.AddListener(13081, onList);
            try
            {
                ProtocolManager.instance.SendMessage(13080, new PlayerNewRecordReq { flag = 1, indexString = "HelloWorld" });
                ServerItemsTests.Pump(() => heard != null && heard.list.Length == 1, world.Log);
                Assert.Equal("HelloWorld", heard.list[0].indexString);

                // The next entry: the guide manager starts empty and hears the list with the hero's info.
                guides.Dispose();
                guides.Init();
                heard = null;
                ManagerTemplate<PlayerManager>.instance.getPlayerInfo();
                ServerItemsTests.Pump(() => heard != null, world.Log);
                guides.BeginNewbieGuide("HelloWorld", null);
                PlayerLoop.Frame();
                Assert.Single(world.Log().Split('\n'), l => l.StartsWith("<- 13080"));
            }
            finally
            {
                ProtocolManager.RemoveListener(13081, onList);
                guides.Dispose();
            }
        }
    }
}
