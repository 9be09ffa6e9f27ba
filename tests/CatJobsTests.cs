// The first launch, the init screen, the cat and the loading scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class CatJobsTests
{
    [Fact]
    public void FirstLaunchOfflineShowsNotNetThenRetryOnlineGoesToMain()
    {
        // A fresh App writes empty prefs, so this is a first launch. At the fixed 1/30 s frame, 30
        // frames are one second.
        App app = new App().Start("Init");
        app.Run("net NotReachable", "frames 30");
        Assert.True(app.Shown("UIRoot/NotNet"));
        app.Run("click UIRoot/NotNet/Retry");
        Assert.True(app.Shown("UIRoot/NotNet"));
        // Only a change of reachability lets a retry hide NotNet. Carrier data counts as online,
        // not just the local network the App starts with.
        app.Run("net ReachableViaCarrierDataNetwork", "click UIRoot/NotNet/Retry");
        Assert.False(app.Shown("UIRoot/NotNet"));
        app.WaitFor("Main");
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
    }

    [Fact]
    public void FirstLaunchOnlineAndLaterLaunchesGoToMain()
    {
        new App().Start("Init").WaitFor("Main");
        // With FirstTime already 1, Main still opens after the network goes offline.
        App later = new App("FirstTime=1").Start("Init");
        later.Run("net NotReachable");
        later.WaitFor("Main");
    }

    [Fact]
    public void InitScreenBirdsFlyAndFlapWhileDotsCycle()
    {
        App app = new App().Start("Init");
        app.Run("net NotReachable");
        UISprite[] birds = GameObject.Find("Bird_Container").GetComponentsInChildren<UISprite>();
        Assert.InRange(birds.Length, 3, 6);
        string[] before = birds.Select(b => b.spriteName).ToArray();
        float x = birds[0].transform.localPosition.x;
        // Takes nine samples 8 frames apart, 72 frames or 2.4 s in all, each counting the sprites
        // under Loading. Together they must show 1, 2 and 3 dots and no other count.
        int[] dots = Enumerable.Range(0, 9).Select(i => { app.Run("frames 8"); return GameObject.Find("UIRoot/Loading").GetComponentsInChildren<UISprite>().Length; }).ToArray();
        Assert.True(birds[0].transform.localPosition.x < x);
        // A changed sprite name on at least one bird is the flapping. The first bird's smaller x
        // means it moved left.
        Assert.NotEqual(before, birds.Select(b => b.spriteName).ToArray());
        Assert.Equal(new[] { 1, 2, 3 }, dots.Distinct().OrderBy(n => n));
    }

    [Fact]
    public void BallHittingAWallOrTheFootSpinsBackAndReplaysTheFoot()
    {
        App app = new App().Start("Init");
        app.Run("net NotReachable", "frames 5");
        Rigidbody2D ball = App.Get<Rigidbody2D>("UIRoot/Ball");
        Assert.True(ball.velocity.x > 0);
        TweenRotation spin = App.Get<TweenRotation>("UIRoot/Ball");
        // At x 235 the ball counts as hitting a wall. Its x velocity turns negative and its spin
        // runs 0 to 360 while the foot stays still.
        app.Run("move UIRoot/Ball 235 -200");
        Assert.True(ball.velocity.x < 0);
        Assert.Equal((0f, 360f), (spin.from.z, spin.to.z));
        UISpriteAnimation foot = App.Get<UISpriteAnimation>("UIRoot/CatFoot");
        Assert.False(foot.isPlaying);
        // At x -135 the ball meets the foot. The velocity turns positive, the spin reverses to 360
        // to 0, and the foot animation replays.
        app.Run("move UIRoot/Ball -135 -200");
        Assert.True(ball.velocity.x > 0);
        Assert.Equal((360f, 0f), (spin.from.z, spin.to.z));
        Assert.True(foot.isPlaying);
    }

    static App Cat()
    {
        // Opens Main directly with FirstTime=1, skipping Init. Then it lets a couple of frames
        // pass, since each Run line adds one frame after its command.
        App app = new App("FirstTime=1").Start("Main");
        app.Run("frames 1");
        return app;
    }

    [Fact]
    public void TheCatMakesAnIdleMoveEveryFiveSecondsWithSoundAndEffect()
    {
        App app = Cat();
        // The waits sit near 150 frames, which is five seconds at 1/30 s, so the cat is still idle
        // here and its idle move starts within the next Run.
        app.Run("frames 146");
        Assert.Contains("Animator state idle", app.Line("Cat"));
        string printed = app.Run("frames 2");
        // Takes the move name as the second word of the printed line "Sound <name> at volume ...".
        string move = printed.Split(' ')[1];
        Assert.Contains(move, new[] { "gongfu", "zhanli", "chongzi", "dancer", "haqie", "jiaohuaquanquan" });
        Assert.Contains("Animator state " + move, app.Line("Cat"));
        Assert.True(app.Shown("Cat/Effects/" + move));
        // With no end event sent, 200 more frames (about 6.7 s) are expected to print nothing.
        Assert.Equal("", app.Run("frames 200").Trim());
    }

    [Fact]
    public void AMoveButtonPlaysItsMoveSoundAndEffectAndHidesTheButtons()
    {
        App app = Cat();
        Assert.Contains("Sound littleapply at volume 0.3", app.Run("click UIRoot/Container/littleapply"));
        Assert.Contains("Animator state littleapply", app.Line("Cat"));
        Assert.True(app.Shown("Cat/Effects/littleapply"));
        Assert.False(app.Shown("UIRoot/Container"));
    }

    [Fact]
    public void TouchingHeadOrBellyPlaysItsReactionButNotDuringOne()
    {
        App app = Cat();
        // Screen point (240, 470) is the head and (240, 270) the belly. A touch during a reaction
        // prints nothing and keeps the state.
        Assert.Contains("Sound motou", app.Run("touch 240 470"));
        Assert.Contains("Animator state motou", app.Line("Cat"));
        Assert.True(app.Shown("Cat/Effects/motou"));
        Assert.Equal("", app.Run("touch 240 270"));
        Assert.Contains("Animator state motou", app.Line("Cat"));
        app.Run("send Cat AnimationIsOver");
        Assert.Contains("Sound moduzi", app.Run("touch 240 270"));
        Assert.Contains("Animator state moduzi", app.Line("Cat"));
        // The point (10, 10) misses the cat, so even with no reaction playing it prints nothing.
        Assert.Equal("", app.Run("send Cat AnimationIsOver", "touch 10 10"));
    }

    [Fact]
    public void AMovesEndEventRestoresIdleMovesAndButtons()
    {
        App app = Cat();
        // bukaixin ends only on its second UnHappyAnimatoinOver and xingzou on its third
        // XingZouAnimatoinOver. Until then the buttons stay hidden.
        app.Run("click UIRoot/Container/bukaixin", "send Cat UnHappyAnimatoinOver");
        Assert.False(app.Shown("UIRoot/Container"));
        app.Run("send Cat UnHappyAnimatoinOver");
        Assert.True(app.Shown("UIRoot/Container"));
        Assert.Contains("Animator state idle", app.Line("Cat"));
        // Back at idle, 150 frames bring a new idle move, which prints.
        Assert.NotEqual("", app.Run("frames 150"));
        app.Run("click UIRoot/Container/xingzou", "send Cat XingZouAnimatoinOver", "send Cat XingZouAnimatoinOver");
        Assert.False(app.Shown("UIRoot/Container"));
        app.Run("send Cat XingZouAnimatoinOver");
        Assert.True(app.Shown("UIRoot/Container"));
        // huanhu ends on a single AnimationIsOver, which also hides its effect.
        app.Run("click UIRoot/Container/huanhu", "send Cat AnimationIsOver");
        Assert.True(app.Shown("UIRoot/Container"));
        Assert.False(app.Shown("Cat/Effects/huanhu"));
    }

    [Fact]
    public void TipsOpenAndClose()
    {
        App app = Cat();
        app.Run("click UIRoot/TipsBtn");
        Assert.True(app.Shown("UIRoot/Tips"));
        app.Run("click UIRoot/Tips/CloseBtn");
        Assert.False(app.Shown("UIRoot/Tips"));
    }

    [Fact]
    public void TheTryOnOpensThroughTheLoadingScene()
    {
        App app = Cat();
        app.Run("click UIRoot/TryOnBtn");
        Assert.Equal("Loading", Player.SceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("SceneID"));
        app.Run("frames 1");
        UISlider bar = App.Get<UISlider>("UIRoot/LoadingBar");
        // Four samples 3 frames apart must show the loading cat switching between body01 and
        // body02 and nothing else.
        string[] cat = Enumerable.Range(0, 4).Select(i => { app.Run("frames 3"); return App.Get<UISprite>("UIRoot/Cat").spriteName; }).ToArray();
        Assert.Equal(new[] { "body01", "body02" }, cat.Distinct().OrderBy(s => s));
        Assert.True(App.Get<UISprite>("UIRoot/Loading/Point01").gameObject.activeSelf);
        app.WaitFor("Try");
        // Once Try opens, the bar is at 1, within 0.01 for float rounding.
        Assert.InRange(bar.value, 0.99f, 1.01f);
    }
}
