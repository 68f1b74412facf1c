using System.Collections.Generic;
using System.Linq;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static CrossBattleTests;

public class FrameworkTests
{
    // The feature modules have no scene of their own and nothing names them: the game starts
    // them through ModuleManager.InitAdditionalModule (GameState after the data load, SceneState
    // on entering the town), and Manager.SystemClear takes them down again.
    [Fact]
    public void InitAdditionalModuleStartsTheFeatureModulesOnceAndRemovesThem()
    {
        PlayerLoop.Reset();
        Facade facade = Facade.Instance;
        ModuleManager modules = ModuleManager.instance;
        bool done = false;

        modules.InitAdditionalModule(() => done = true);
        try
        {
            Assert.True(done);
            Assert.True(facade.HasMediator(MailMediator.NAME));
            Assert.True(facade.HasProxy(MailProxy.NAME));
            Assert.True(facade.HasCommand(MailCommand.NAME));
            // Modules bound to a scene (TownModule: "Map", AccountLoginModule) are left to GotoModule.
            Assert.False(facade.HasMediator(TownMediator.NAME));
            Assert.False(facade.HasMediator(AccountLoginMediator.NAME));

            // A second call (SceneState after GameState) keeps the running modules.
            object mailMediator = facade.RetrieveMediator(MailMediator.NAME);
            modules.InitAdditionalModule();
            Assert.Same(mailMediator, facade.RetrieveMediator(MailMediator.NAME));
        }
        finally
        {
            modules.RemoveAllAdditionalModule();
        }
        Assert.False(facade.HasMediator(MailMediator.NAME));
        Assert.False(facade.HasCommand(MailCommand.NAME));
    }

    // A texture loader switched to another asset while its first one still downloads (the town's other small map from
    // the resource server): the first load's end neither reruns the callback nor counts the new asset again.
    [Fact]
    public void TextureLoaderSwitchedWhileLoadingKeepsOnlyTheNewAsset()
    {
        using (new WaysInTests.Town("painter"))
        {
            string here = "map_" + MapSceneManager.instance.getCurMapInfo().resId + "_small";
            string other = here == "map_1001_small" ? "map_1002_small" : "map_1001_small";
            var loader = new GameObject("texture").AddComponent<TextureAssetLoader>();
            int calls = 0;
            loader.SetAsset(other);
            loader.SetAsset(here, () => calls++);
            int counted = TextureAssetLoader.textureRefCount[here];
            Until(() => PrireLin.Loader.AssetsLoader.Get(other)?.isLoadComplete == true, "the other map's download");
            PlayerLoop.Run(5);
            Assert.Equal((1, counted), (calls, TextureAssetLoader.textureRefCount[here]));
        }
    }

    // A turn-based fight's body part switched from art still downloading (a small map's bundle) to the shipped hero art:
    // the first download's end leaves the part on the hero art.
    [Fact]
    public void TurnBasedPartSwitchedWhileLoadingKeepsTheNewArt()
    {
        using (new WaysInTests.Town("dresser"))
        {
            var part = new GameObject("BODY").AddComponent<TurnBasedAniFollow>();
            Assert.False(part.UpdatePartView("map_1002_small", "", AnimationResData.AniType.clothes));
            Assert.True(part.UpdatePartView("s_0000", "Animation/hero_new/s_0000/", AnimationResData.AniType.clothes));
            Until(() => PrireLin.Loader.AssetsLoader.Get("map_1002_small")?.isLoadComplete == true, "the download");
            PlayerLoop.Run(5);
            Assert.Equal("s_0000", part.GetComponent<tk2dSpriteAnimator>().Library?.clips[0].name);
        }
    }

    // A loop scroll view running left to right over items 100, 40 and 60 wide (OnItemInit sizes each from its data):
    // removing the middle entry moves the last item into its place, so it starts where the first one ends.
    [Fact]
    public void LoopScrollViewRemovingAnEntryLeftToRightClosesTheGap()
    {
        PlayerLoop.Reset();
        var root = new GameObject("loop");
        root.SetActive(false);
        var scroll = new GameObject("scroll");
        scroll.transform.parent = root.transform;
        scroll.AddComponent<UIPanel>();
        var loop = root.AddComponent<LoopScrollView>();
        loop.mScrollView = scroll.AddComponent<UIScrollView>();
        loop.mItemParent = scroll;
        loop.mItemPrefab = new GameObject("item");
        loop.mItemPrefab.AddComponent<UIWidget>();
        loop.mItemPrefab.transform.parent = scroll.transform;
        loop.mArrangeDirection = LoopScrollView.ArrangeDirection.Left_to_Right;
        root.SetActive(true);
        var data = new List<LoopScrollViewItemData> { new(), new(), new() };
        int[] widths = { 100, 40, 60 };
        loop.Init(new List<LoopScrollViewItemData>(data), (item, d) => item.mWidget.width = widths[data.IndexOf(d)]);
        PlayerLoop.Run(5);
        Assert.Equal(3, loop.mListItems.Count);
        loop.RemoveData(d => d == data[1] ? 0 : 1);
        Assert.Equal(new[] { 0f, 80f }, loop.mListItems.Select(i => i.mWidget.transform.localPosition.x));
    }

    // Relogin (TownUI's btnRelogin) at level 40: Manager.SystemClear runs while the town's views still read the managers
    // (the sell hall's gold). Nothing throws, the login page comes back and a new account's character has its own level.
    [Fact]
    public void ReloginWithTheSellHallOpenGoesBackToTheLoginPageForANewAccount()
    {
        var thrown = new List<string>();
        using (var town = new WaysInTests.Town("relogin1"))
        {
            Facade.Instance.SendNotification(ChatCommand.NAME, "!level 40", ChatNotes.SENT_GM);
            Until(() => PlayerManager.me.lv == 40, "level 40");
            ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.SELL_HALL_PANEL);   // as the bag's auction button opens it
            Until(Active<SellHallView>, "the sell hall");
            Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) thrown.Add(text + stack); });
            Click(town.Ui.btnRelogin);
            PageLocalLogin login = Until(Active<PageLocalLogin>, "the login page");
            Assert.Equal("ok\n", Program.Execute("type " + Program.PathOf(login.inputAccountName.transform) + " relogin2"));
            Click(login.btnEnterCenterServer);
            Click(Until(Active<EnterGameView>, "the enter page").btnConnectServer);
            var create = Until(() => Active<CreateCharView>() is CreateCharView v && v.NameInput.value.Length > 0 ? v : null, "the create page");
            PlayerLoop.Run(30);   // the page settles (its random name and career), as WaysInTests.Town lets it
            Click(create.transform.Find("btnCreateChar"));
            Assert.Equal("1", Until(Active<PlayerInfoMenuGroup>, "the town").txtSelfLV.text);
            Application.RegisterLogCallback(null);
            Assert.Empty(thrown);
        }
    }
}
