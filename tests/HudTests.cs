using System;
using System.Collections.Generic;
using System.Linq;
using PrireLin.Managers;
using UnityEngine;
using Xunit;

/// <summary>
/// The HUD's and shared dialogs' ways in, through the client's own code and the host's commands:
/// a touch on the map becomes the touch events the input manager walks on, the settings panel's tabs
/// as its view wires them, and the newbie guide's done list (13080/13081).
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
    /// The settings panel as the game loads it: the System page first; the auto-attack tab shows its
    /// page in place of it, and the pick-up tab the pick-up page.
    /// </summary>
    [Fact]
    public void SettingsTabsSwitchPages()
    {
        using (var world = new ServerItemsTests.World("Tuner"))
        {
            var panel = UnityEngine.Object.Instantiate(Resources.Load("UI/Prefab/Setting/SettingPanel") as GameObject).GetComponent<SettingPanelView>();
            panel.name = "SettingPanel";
            PlayerLoop.Run(2);
            Assert.True(panel.SysSettingView.gameObject.activeInHierarchy);
            Assert.False(panel.AutoATKView.gameObject.activeInHierarchy);
            Do("click " + Program.PathOf(panel.BtnAutoATK.transform));
            Assert.True(panel.AutoATKView.gameObject.activeInHierarchy);
            Assert.False(panel.SysSettingView.gameObject.activeInHierarchy);
            Do("click " + Program.PathOf(panel.PickSys.transform));
            Assert.True(panel.AutoPickSettingView.gameObject.activeInHierarchy);
            Assert.False(panel.AutoATKView.gameObject.activeInHierarchy);
        }
    }

    /// <summary>
    /// The settings' HP picker names each listed potion under its slot.
    /// </summary>
    [Fact]
    public void SettingsHpPickerNamesItsPotion()
    {
        using (var town = new WaysInTests.Town("namer"))
        {
            WaysInTests.Town.Until(() => ItemManager.instance.SpecifyItemCount(400001) > 0 ? "" : null, "the potion in the bag");
            Do("click " + Program.PathOf(town.Ui.btnSetting.transform));
            SettingPanelView panel = WaysInTests.Town.Until(() => CrossBattleTests.Active<SettingPanelView>(), "the settings");
            Do("click " + Program.PathOf(panel.BtnAutoATK.transform));
            PlayerLoop.Run(2);
            Do("click " + Program.PathOf(panel.AutoATKView.BtnUseHP.transform));
            UIStorageSlot held = WaysInTests.Town.Until(() => panel.SettingItemPanel.ItemList.slotlist.FirstOrDefault(sl => sl.slotItem != null), "the held potion");
            Assert.True(held.txtName.gameObject.activeInHierarchy, "the potion's name shows");
            Assert.Equal("Small HP potion", held.txtName.text);
        }
    }

    /// <summary>
    /// The joystick's rocker (JoyStickEffect, added to the map's joystick at the first scene entry): while the stick is held a
    /// half-size copy of its dead-zone sprite shows, and letting go hides it again.
    /// </summary>
    [Fact]
    public void AHeldJoystickShowsItsRocker()
    {
        using (var town = new WaysInTests.Town("rocker"))
        {
            // The newbie guide holds the joystick until it is closed.
            if (CrossBattleTests.Active<NewbieGuidePanel>() is NewbieGuidePanel guide)
            {
                CrossBattleTests.Click(guide.firstPlane.transform);
                CrossBattleTests.Until(() => CrossBattleTests.Active<NewbieGuidePanel>() == null ? "" : null, "the guide closed");
            }
            EasyJoystick stick = UnityEngine.Object.FindObjectsOfType<EasyJoystick>().Single();
            Func<UISprite> rocker = () => stick.GetComponentsInChildren<UISprite>(true).SingleOrDefault(s => s.gameObject != stick.deadZoneMask);
            Do("joystick 1 0");
            PlayerLoop.Frame();
            Assert.True(rocker() != null && rocker().gameObject.activeSelf, "the rocker shows while the stick is held");
            Do("joystick 0 0");
            PlayerLoop.Frame();
            Assert.False(rocker().gameObject.activeSelf);
        }
    }

    /// <summary>
    /// The joystick against the town's west wall (PlayerInputManager): held into it, the hero tries the neighbouring
    /// directions and stops where he is; pushed the other way, he walks off.
    /// </summary>
    [Fact]
    public void AJoystickHeldIntoAWallStopsTheHeroAndLetsHimWalkOff()
    {
        using (var town = new WaysInTests.Town("wallpusher"))
        {
            if (CrossBattleTests.Active<NewbieGuidePanel>() is NewbieGuidePanel guide)
            {
                CrossBattleTests.Click(guide.firstPlane.transform);
                CrossBattleTests.Until(() => CrossBattleTests.Active<NewbieGuidePanel>() == null ? "" : null, "the guide closed");
            }
            Transform hero = ManagerTemplate<PlayerManager>.instance.playerView.transform;
            Func<Vector2> cell = () => MapSceneManager.PathGrid.GetNode(hero.position);
            Do("joystick -1 0");
            for (int i = 0; i < 3000 && cell().x > 1; i++)
                PlayerLoop.Frame();
            Vector2 atWall = cell();
            PlayerLoop.Run(60);
            Assert.Equal(atWall, cell());
            Do("joystick 1 0");
            PlayerLoop.Run(300);
            Do("joystick 0 0");
            Assert.True(cell().x > atWall.x, "the hero walked off the wall");
        }
    }

    /// <summary>
    /// The radar's marker (Radar) turns with the hero, 45 degrees anticlockwise per eighth of the compass as from southeast's
    /// 0 to east's 45: the joystick pushed up faces him north (135), up-right northeast (90) and up-left northwest (180).
    /// </summary>
    [Fact]
    public void TheRadarsMarkerTurnsWithTheHero()
    {
        using (var town = new WaysInTests.Town("radar"))
        {
            if (CrossBattleTests.Active<NewbieGuidePanel>() is NewbieGuidePanel guide)
            {
                CrossBattleTests.Click(guide.firstPlane.transform);
                CrossBattleTests.Until(() => CrossBattleTests.Active<NewbieGuidePanel>() == null ? "" : null, "the guide closed");
            }
            Radar radar = new GameObject("Radar").AddComponent<Radar>();
            radar.FoucusPoint = new GameObject("FoucusPoint");
            radar.CurrentPos = new GameObject("CurrentPos").AddComponent<UILabel>();
            PlayerLoop.Frame();
            Do("joystick 0 1");
            PlayerLoop.Run(5);
            Assert.Equal(135f, radar.FoucusPoint.transform.eulerAngles.z, 0.01f);
            Do("joystick 1 1");
            PlayerLoop.Run(5);
            Assert.Equal(90f, radar.FoucusPoint.transform.eulerAngles.z, 0.01f);
            Do("joystick -1 1");
            PlayerLoop.Run(5);
            Assert.Equal(180f, radar.FoucusPoint.transform.eulerAngles.z, 0.01f);
            Do("joystick 0 0");
        }
    }

    /// <summary>
    /// Next-function preview: the HUD shows the next function that opens by level (FunctionOpenAfterConfigTbl) with the
    /// levels still missing, and its button opens that function's panel (once the newbie guide is done with).
    /// </summary>
    [Fact]
    public void TheNextFunctionPreviewCountsTheLevelsAndOpensItsPanel()
    {
        using (var town = new WaysInTests.Town("previewer"))
        {
            NextFunctionOpenView preview = CrossBattleTests.Until(() => CrossBattleTests.Active<NextFunctionOpenView>(), "the preview");
            Assert.Equal("还差 9 级开启", preview.txtDesc.text + " " + preview.txtLv.text + " " + preview.txtLvSub.text);
            CrossBattleTests.Click(preview.btnClick);
            CrossBattleTests.Click(CrossBattleTests.Until(() => CrossBattleTests.Active<NewbieGuidePanel>(), "the newbie guide").firstPlane.transform);
            NextFunctionView panel = CrossBattleTests.Until(() => CrossBattleTests.Active<NextFunctionView>(), "the panel");
            Assert.Equal(("Forge and strengthen your equipment.", "Opens at level 10"), (panel.desc.text, panel.txtOpenDesc.text));
        }
    }

    /// <summary>
    /// Power panel: the HUD's nPower opens the panel, whose rows name their parts: the character's power as the HUD shows
    /// it, and the mount's and the wing's as the mount and wing panels show them, all weighed alike (the mount's attack is all the power).
    /// </summary>
    [Fact]
    public void ThePowerPanelNamesEachPartsPower()
    {
        using (var town = new WaysInTests.Town("stronger"))
        {
            CrossBattleTests.Gm("!level 30");
            CrossBattleTests.Until(() => PlayerManager.me.lv == 30, "level 30");
            PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, new NetProtocol.MountGetReq { id = PlayerManager.me.id }, "NEW_MOUNT_GET_INFO");   // as the mount panel asks
            CrossBattleTests.Until(() => MountManager.instance.MountInfo != null && WingManager.instance.WingInfo != null && town.Ui.playerInfoMenuGroup.txtPower.text == "20", "the mount's power");
            CrossBattleTests.Click(town.Ui.playerInfoMenuGroup.nPower);
            var rows = CrossBattleTests.Until(() => CrossBattleTests.Active<PowerPanel>()?.nGrid.GetComponentsInChildren<UILabel>() is var r && r?.Length == 3 ? r : null, "the rows");
            Assert.Equal(new[] { "Overall: 20", "Mount: 20", "Wings: 0" }, rows.Select(r => r.text));
            Assert.Equal((20, 0), (MountManager.instance.MountInfo.power, WingManager.instance.WingInfo.power));   // as the mount and wing panels show
        }
    }

    /// <summary>
    /// Red envelopes: another player's recharge, paid (only a test may pay one), comes to the hero online (20048) and
    /// opens MoneyPanel naming its sender by its amount (60 diamonds: 充值红包); the button's claim (20047) puts one share
    /// (a tenth) into the hero's diamonds. A third player entering later is offered it too and takes his share; the sender is
    /// never offered his own, and a claim of it gives him nothing.
    /// </summary>
    [Fact]
    public void ARechargesEnvelopeIsSharedByTheOthersButNotItsSender()
    {
        using (var town = new WaysInTests.Town("grabber"))
        using (var rich = new ServerSocialTests.OtherPlayer(town.server.Port, "rich", "Rich"))
        {
            CrossBattleTests.Click(CrossBattleTests.Until(() => CrossBattleTests.Active<NewbieGuidePanel>(), "the newbie guide").firstPlane.transform);   // the greeting read: no envelope shows over the guide
            town.server.SetRechargePaidForTest("Rich", 1);   // a paid recharge of 60 diamonds: never from the game
            var panel = QuestJobsTests.Shown<MoneyPanel>();
            Assert.Equal("土豪[f9ff61]【Rich】[-]发放了[f9ff61]充值红包[-]", panel.nDesLabel.text);
            CrossBattleTests.Click(panel.nGetMoneyBt);
            CrossBattleTests.Until(() => PlayerManager.me.gold == 6, "the hero's share");

            using (var late = new ServerSocialTests.OtherPlayer(town.server.Port, "late", "Late"))
            {
                late.Send(13001, new Newtonsoft.Json.Linq.JObject());
                late.Send(13069, new Newtonsoft.Json.Linq.JObject());   // a first request after the info: the client's listeners are up
                long id = (long)late.Wait(20048)["info"].Single()["id"];
                late.Send(20047, new Newtonsoft.Json.Linq.JObject { ["id"] = id });
                Assert.Equal(6, (int)late.Wait(20049)["amount"]);
                rich.Send(20047, new Newtonsoft.Json.Linq.JObject { ["id"] = id });
                Assert.Equal(0, (int)rich.Wait(20049)["amount"]);
                Assert.Equal(0, rich.Count(20048));
            }
        }
    }

    /// <summary>
    /// Two envelopes open (two players' paid recharges): the claim of the first leaves one, the second's, on MoneyPanel;
    /// the claimed one is not merged back from the pushed list.
    /// </summary>
    [Fact]
    public void AClaimedEnvelopeLeavesOnlyTheOtherOnTheMoneyPanel()
    {
        using (var town = new WaysInTests.Town("grabber"))
        using (var rich = new ServerSocialTests.OtherPlayer(town.server.Port, "rich", "Rich"))
        using (var richer = new ServerSocialTests.OtherPlayer(town.server.Port, "richer", "Richer"))
        {
            CrossBattleTests.Click(CrossBattleTests.Until(() => CrossBattleTests.Active<NewbieGuidePanel>(), "the newbie guide").firstPlane.transform);
            town.server.SetRechargePaidForTest("Rich", 1);
            town.server.SetRechargePaidForTest("Richer", 1);
            // Each envelope pushed shows the panel anew, so the panel is taken once both are listed.
            CrossBattleTests.Until(() => CrossBattleTests.Active<MoneyPanel>()?.nHintLabel.text == "2", "both envelopes");
            var panel = QuestJobsTests.Shown<MoneyPanel>();
            CrossBattleTests.Click(panel.nGetMoneyBt);
            CrossBattleTests.Until(() => PlayerManager.me.gold == 6, "the hero's share");
            Assert.Equal("1", panel.nHintLabel.text);
            Assert.Equal("土豪[f9ff61]【Richer】[-]发放了[f9ff61]充值红包[-]", panel.nDesLabel.text);
        }
    }

    /// <summary>
    /// The newbie guide's records: a guide done is recorded with the server (13080, here the
    /// dungeon-pass guide, whose first check records it), and on the next entry the list arrives
    /// with the hero's info (13081), so a fresh guide manager finds it done.
    /// </summary>
    [Fact]
    public void NewbieGuideRecordComesBackOnTheNextEntry()
    {
        using (var world = new ServerItemsTests.World("Novice"))
        {
            NewbieGuideManager guides = ManagerTemplate<NewbieGuideManager>.instance;
            guides.Init();
            NetProtocol.PlayerNewRecordDataResp heard = null;
            EventListener onList = a => heard = a[1] as NetProtocol.PlayerNewRecordDataResp;
            ProtocolManager.AddListener(13081, onList);
            try
            {
                Assert.False(guides.getCurDungeonIsPass());
                ServerItemsTests.Pump(() => heard != null && heard.list.Length == 1, world.Log);

                // The next entry: a fresh guide manager hears the list with the hero's info.
                guides.Dispose();
                guides = ManagerTemplate<NewbieGuideManager>.instance;
                guides.Init();
                heard = null;
                ManagerTemplate<PlayerManager>.instance.getPlayerInfo();
                ServerItemsTests.Pump(() => heard != null, world.Log);
                Assert.True(guides.getCurDungeonIsPass());
            }
            finally
            {
                ProtocolManager.RemoveListener(13081, onList);
                guides.Dispose();
            }
        }
    }

    /// <summary>A rename on the character sheet with the rename card (so no money push follows) shows the new name on the HUD:
    /// the stand-in pushes it (13017, index 1) and the HUD's player-info refresh writes it.</summary>
    [Fact]
    public void RenameShowsTheNewNameOnTheHud()
    {
        using (var town = new WaysInTests.Town("renamer"))
        {
            ServerItemsTests.Gm("!goods 291001 1");
            CrossBattleTests.Until(() => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(291001) == 1, "the rename card");
            CrossBattleTests.Click(town.Ui.btnPlayerICON);
            CrossBattleTests.Click(CrossBattleTests.Until(() => CrossBattleTests.Active<RoleInfoView>(), "the role page").transform.Find("changeNameBtn"));
            ChangeNamePanel rename = CrossBattleTests.Until(() => CrossBattleTests.Active<ChangeNamePanel>() is ChangeNamePanel p && p.mNameInput.value.Length > 0 ? p : null, "the rename panel's name");
            rename.mNameInput.value = "Newname";
            CrossBattleTests.Click(rename.transform.Find("btnEnsure"));
            CrossBattleTests.Until(() => town.Ui.playerInfoMenuGroup.txtPlayerName.text == "Newname", "the HUD's new name");
        }
    }
}
