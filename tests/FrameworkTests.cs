using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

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

    [Fact]
    public void EventManagerRemoveDuringDispatchAndOnceListeners()
    {
        EventManager events = EventManager.instance;
        object source = new object();
        object other = new object();
        int first = 0, removed = 0, once = 0;
        object[] seen = null;
        EventListener second = args => removed++;
        EventListener onFirst = args => { first++; seen = args; events.RemoveEventListener(source, "E", second); };
        events.AddEventListener(source, "E", onFirst);
        events.AddEventListener(source, "E", second);
        events.AddEventListener(source, "E", args => once++, false, true);
        try
        {
            events.DispatchEvent(other, "E");
            events.DispatchEvent(source, "E", 7, "x");
            events.DispatchEvent(source, "E");

            Assert.Equal(2, first);
            Assert.Equal(0, removed);   // removed by the first listener before its turn
            Assert.Equal(1, once);
            events.DispatchEvent(source, "E", 1);
            Assert.Equal(new object[] { 1 }, seen);
        }
        finally
        {
            events.RemoveEventListener(source, "E", onFirst);
        }
        events.DispatchEvent(source, "E");
        Assert.Equal(3, first);

        // Skill stages listen on the caster's id (a long, boxed anew by each caller).
        long casterId = 42;
        int begun = 0;
        events.AddEventListener(casterId, "SKILL_BEGIN_EFFECT", args => begun++, false, true);
        events.DispatchEvent(42L, "SKILL_BEGIN_EFFECT");
        events.DispatchEvent(42L, "SKILL_BEGIN_EFFECT");
        Assert.Equal(1, begun);
    }

    [Fact]
    public void DelayCallRepeatsEveryDelayUntilExitAndRemoveCancels()
    {
        PlayerLoop.Reset();
        DelayCallManager delays = DelayCallManager.Instance();
        int calls = 0;
        delays.AddDelay(new DelayCallManager.MsgCallbackRepeat(arg =>
        {
            Assert.Equal("arg", arg);
            calls++;
            return calls < 3 ? DelayCallManager.Repeat.Continue : DelayCallManager.Repeat.Exit;
        }), "arg", 2, true, false, true);
        int cancelled = 0;
        DelayCallManager.MsgCallback never = arg => cancelled++;
        delays.AddDelay(never, null, 1);
        delays.RemoveDelay(never);

        Assert.True(PlayerLoop.RunUntil(() => calls == 1, 10));
        int frame = Time.frameCount;
        Assert.True(PlayerLoop.RunUntil(() => calls == 2, 10));
        Assert.Equal(2, Time.frameCount - frame);   // the delay applies again after Continue
        PlayerLoop.Run(10);
        Assert.Equal(3, calls);                       // Exit stops it
        Assert.Equal(0, cancelled);
    }
}
