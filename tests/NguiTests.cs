using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using Xunit;

public class NguiTests
{
    private static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // The local login page (the login path with IOSType.test): its Start hooks the button through
    // Pool.GetComponent<UIEventListener>, and a click NGUI delivers (UICamera.Notify "OnClick")
    // runs the page's handler, which hides the page and reports the typed account as the SDK's login.
    // A disabled button (isEnabled false switches its collider off) gets no click.
    [Fact]
    public void ClickOnLocalLoginButtonRunsThePageHandler()
    {
        PlayerLoop.Reset();
        // The config the handler reads needs the engine object first, as in the game; it stays
        // disabled so its Start does not begin the whole start-up.
        Engine engine = new GameObject("Engine").AddComponent<Engine>();
        engine.enabled = false;
        engine.iosType = IOSType.test;
        ServerInfoConfig.CurConfig = ServerInfoType.TEST;
        GameObject root = new GameObject("PageLocalLogin");
        PageLocalLogin page = root.AddComponent<PageLocalLogin>();
        page.inputAccountName = Child<UIInput>(root, "inputAccountName");
        page.inputAccountPW = Child<UIInput>(root, "inputAccountPW");
        page.btnEnterCenterServer = Child<UIButton>(root, "btnEnterCenterServer");
        PlayerLoop.Frame();

        page.inputAccountName.value = "tester01";
        page.inputAccountPW.value = "secret";
        List<SDKManager.SDKLoginInfo> logins = new List<SDKManager.SDKLoginInfo>();
        EventListener onLogin = args => logins.Add(args[0] as SDKManager.SDKLoginInfo);
        EventManager.instance.AddEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, onLogin);
        try
        {
            page.btnEnterCenterServer.isEnabled = false;
            UICamera.Notify(page.btnEnterCenterServer.gameObject, "OnClick", null);
            Assert.Empty(logins);
            Assert.True(root.activeSelf);

            page.btnEnterCenterServer.isEnabled = true;
            UICamera.Notify(page.btnEnterCenterServer.gameObject, "OnClick", null);
            Assert.Single(logins);
            Assert.Equal("tester01", logins[0].userName);
            Assert.Equal("secret", logins[0].passWord);
            Assert.False(root.activeSelf);
        }
        finally
        {
            EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.LOGIN_COMPLETE, onLogin);
        }
    }

    // A small view from src with a UIButton field: on enable it plays its first scale tween, whose
    // onFinished starts the second; a click on its confirm button (hooked with UIEventListener.Get)
    // hides it.
    [Fact]
    public void StartLineInfoViewPlaysBothScaleStepsAndClosesOnClick()
    {
        PlayerLoop.Reset();
        GameObject root = new GameObject("StartLineInfo");
        TweenScale grow = root.AddComponent<TweenScale>();
        grow.from = Vector3.zero;
        grow.to = new Vector3(1.2f, 1.2f, 1f);
        grow.duration = 0.2f;
        grow.enabled = false;
        TweenScale settle = root.AddComponent<TweenScale>();
        settle.from = new Vector3(1.2f, 1.2f, 1f);
        settle.to = Vector3.one;
        settle.duration = 0.1f;
        settle.enabled = false;
        StartLineInfoView view = root.AddComponent<StartLineInfoView>();
        view.nConfirmBt = Child<UIButton>(root, "nConfirmBt");

        float largest = 0f;
        bool done = PlayerLoop.RunUntil(() =>
        {
            largest = Mathf.Max(largest, root.transform.localScale.x);
            return !grow.enabled && !settle.enabled && root.transform.localScale == Vector3.one;
        }, 60);
        Assert.True(done);
        Assert.Equal(1.2f, largest, 3);

        // A callback wired on the button in the prefab (UIButton.onClick) runs on the same click.
        int wired = 0;
        EventDelegate.Add(view.nConfirmBt.onClick, () => wired++);
        UICamera.Notify(view.nConfirmBt.gameObject, "OnClick", null);
        Assert.False(root.activeSelf);
        Assert.Equal(1, wired);
    }

    [Fact]
    public void ToggleGroupKeepsOneOnAndClickSwitchesIt()
    {
        PlayerLoop.Reset();
        GameObject root = new GameObject("tabs");
        UIToggle[] tabs = new UIToggle[3];
        int[] changes = new int[3];
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            tabs[i] = Child<UIToggle>(root, "tab" + i);
            tabs[i].group = 7;
            EventDelegate.Add(tabs[i].onChange, () => changes[index]++);
        }
        tabs[0].value = true;  // before Start: only the starting state
        PlayerLoop.Frame();  // Start applies each starting state and reports it through onChange
        Assert.True(tabs[0].value);
        Assert.False(tabs[1].value);
        Assert.Equal(new[] { 1, 1, 1 }, changes);

        tabs[2].value = true;
        Assert.False(tabs[0].value);
        Assert.True(tabs[2].value);
        Assert.Equal(new[] { 2, 1, 2 }, changes);

        tabs[2].value = false;  // a group without optionCanBeNone keeps its active toggle
        Assert.True(tabs[2].value);

        tabs[1].gameObject.SendMessage("OnClick");
        Assert.True(tabs[1].value);
        Assert.False(tabs[2].value);
        Assert.False(tabs[0].value);
    }

    [Fact]
    public void TweenMovesOverFramesThenCallsOnFinishedOnce()
    {
        PlayerLoop.Reset();
        GameObject go = new GameObject("moving");
        go.transform.localPosition = new Vector3(0f, 10f, 0f);
        int finished = 0;
        TweenPosition tween = TweenPosition.Begin(go, 0.5f, new Vector3(100f, 10f, 0f));
        tween.SetOnFinished(() => finished++);

        PlayerLoop.Run(8);
        float x = go.transform.localPosition.x;
        Assert.InRange(x, 1f, 99f);
        Assert.Equal(0, finished);

        Assert.True(PlayerLoop.RunUntil(() => !tween.enabled, 60));
        Assert.Equal(new Vector3(100f, 10f, 0f), go.transform.localPosition);
        Assert.Equal(1, finished);

        PlayerLoop.Run(5);
        Assert.Equal(1, finished);

        tween.PlayReverse();
        Assert.True(PlayerLoop.RunUntil(() => !tween.enabled, 60));
        Assert.Equal(new Vector3(0f, 10f, 0f), go.transform.localPosition);
        Assert.Equal(2, finished);
    }

    [Fact]
    public void GridRepositionLaysOutActiveChildrenInCells()
    {
        PlayerLoop.Reset();
        GameObject root = new GameObject("grid");
        UIGrid grid = root.AddComponent<UIGrid>();
        grid.cellWidth = 100f;
        grid.cellHeight = 50f;
        grid.maxPerLine = 2;
        grid.sorting = UIGrid.Sorting.Alphabetic;
        string[] names = { "d", "b", "hidden", "a", "c" };
        Dictionary<string, Transform> items = new Dictionary<string, Transform>();
        foreach (string n in names)
        {
            GameObject item = new GameObject(n);
            item.transform.parent = root.transform;
            items[n] = item.transform;
        }
        items["hidden"].gameObject.SetActive(false);
        items["hidden"].localPosition = new Vector3(7f, 7f, 0f);

        grid.Reposition();

        Assert.Equal(new Vector3(0f, 0f, 0f), items["a"].localPosition);
        Assert.Equal(new Vector3(100f, 0f, 0f), items["b"].localPosition);
        Assert.Equal(new Vector3(0f, -50f, 0f), items["c"].localPosition);
        Assert.Equal(new Vector3(100f, -50f, 0f), items["d"].localPosition);
        Assert.Equal(new Vector3(7f, 7f, 0f), items["hidden"].localPosition);
        Assert.Equal(items["c"], grid.GetChild(2));
    }
}
