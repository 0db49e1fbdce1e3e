// Scoring, sound and the table's devices, buffs and the ball rain.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;
using static Events;

public class DeviceTests
{
    /// <summary>
    /// Touches and leaves PlayerA's left flipper. The tests that put this first expect PlayerA to
    /// be the ball's beater, so later hits score for PlayerA.
    /// </summary>
    private static readonly string[] _beaterA = { "hit FliperAL", "leave FliperAL" };

    /// <summary>A Normal game whose ball is slowed to speed 2 and has PlayerA as its beater.</summary>
    private static string[] SlowGame(params string[] lines) =>
        Game(_beaterA.Concat(new[] { "hit HoleLauncherGai", "leave HoleLauncherGai" }).Concat(lines).ToArray());

    [Fact]
    public void AHitByABallWithABeaterScoresAndFloatsAPopupBackToItsPool()
    {
        Run(Game(_beaterA.Append("hit BuncyBaffle").Append("wait 0.5").ToArray()));
        Assert.Equal("50", Score("PlayerA"));
        TextMesh popup = Find("PopupText(Clone)").GetComponent<TextMesh>();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("50", popup.text);
        // Scene.Field reads the private _colorList by reflection. The popup's colour must be one
        // of its entries.
        Assert.Contains(popup.color, (Color[])Scene.Field(typeof(UIManager), "_colorList").GetValue(UIManager.Instance));
        // The hit is now 1.1 s old, so the held popup must be inactive: its showing time ends
        // between 0.5 and 1.1 s.
        Play("wait 0.6");
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void ABallWithNoBeaterScoresNothing()
    {
        Run(Game("hit BuncyBaffle", "wait 0.1"));
        Assert.Equal("0", Score("PlayerA"));
        // Host.Objects includes inactive objects, so this checks that no popup was made at all,
        // not just that none is showing.
        Assert.DoesNotContain(Host.Objects, g => g.name == "PopupText(Clone)");
    }

    [Fact]
    public void DeviceSoundsPlayThroughTheEffectsSourceUntilMuted()
    {
        // Expected trace: the bumper sounds. Effects are toggled off, so the baffle is silent.
        // They are toggled back on, but master volume goes to 0, so the band is silent too.
        // ToggleMusic then mutes MusicSource.
        string output = Run(Game("hit AttackBumper", "click SoundManager ToggleEffect", "hit BuncyBaffle",
            "click SoundManager ToggleEffect", "click SoundManager ChangeMasterVolume 0", "hit AccelerationBand", "click SoundManager ToggleMusic"));
        Assert.Contains("EffectsSource plays AttackBumper", output);
        Assert.DoesNotContain("plays BuncyBaffle", output);
        Assert.DoesNotContain("plays AccelerationBand", output);
        Assert.True(Find("MusicSource").GetComponent<AudioSource>().mute);
    }

    [Theory]
    [InlineData("AttackBumper")]
    [InlineData("BuncyBaffle")]
    [InlineData("AccelerationBand")]
    public void PushersPushTheBallOnAlongItsHeading(string device)
    {
        Run(Game($"hit {device}", "wait 0.02"));
        // Fire sends the ball out at (0, 10), so (0, 30) means each pusher keeps the heading
        // straight up and ends at speed 30.
        Assert.Equal(new Vector2(0, 30), LastBall.velocity);
    }

    [Fact]
    public void ABallAtRestGetsNoPushAndTheBandsLightTurnsEachFrame()
    {
        Run("click UIManager ToNormalMode", "Debug", "mouse 960 540", "wait 0.04", "hit AttackBumper", "wait 0.1");
        Assert.Equal(Vector2.zero, LastBall.velocity);
        Assert.Equal(3.5f, Find("Light").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void AccAreaFiresItsGrownForceOnLeaveThenStartsFromZero()
    {
        // The ball arrives at 10 up. A 0.1 s stay leaves it at 15 after the leave, and a 0.02 s
        // second stay leaves 11. The lower second value shows the force starts again from zero.
        Run(Game("hit AccArea", "wait 0.1", "leave AccArea", "wait 0.02"));
        Assert.Equal(15, LastBall.velocity.y, 3);
        Play("hit AccArea", "wait 0.02", "leave AccArea", "wait 0.02");
        Assert.Equal(11, LastBall.velocity.y, 3);
    }

    [Theory]
    [InlineData("Launcher", 8.22)]
    [InlineData("AccAreaGai", 3.22)]
    public void ChargersSpeedTheBallEachFrameAndLauncherFiresOnLeave(string device, double speedAfterLeave)
    {
        // SlowGame brings the ball to speed 2 first. Both chargers are expected to reach 3.22
        // after 0.1 s. On the leave only Launcher adds a shot (8.22 − 3.22 = 5), while AccAreaGai
        // keeps 3.22.
        Run(SlowGame($"hit {device}", "wait 0.1"));
        Assert.Equal(3.22, LastBall.velocity.magnitude, 2);
        Play($"leave {device}", "wait 0.02");
        Assert.Equal(speedAfterLeave, LastBall.velocity.magnitude, 2);
    }

    [Fact]
    public void HoleLauncherHoldsAndScoresThePushesAfterTwoSecondsAndFreesOnLeave()
    {
        Run(Game(_beaterA.Append("hit HoleLauncher").ToArray()));
        Vector3 held = LastBall.transform.position;
        Assert.InRange(int.Parse(Score("PlayerA")), 0, 599);
        Play("wait 1.9");
        Assert.Equal(held, LastBall.transform.position);
        Play("wait 0.1");
        Assert.Equal(30, LastBall.velocity.magnitude, 3);
        Play("leave HoleLauncher", "wait 0.1");
        Assert.True(LastBall.transform.position.y > held.y);
    }

    [Fact]
    public void HoleLauncherGaiSlowsTheBallThenPushesItAfterHalfASecond()
    {
        // SlowGame's hit on HoleLauncherGai is 0.4 s old here and the ball still runs at 2. At 0.6
        // s it runs at 10, so the push falls between those times.
        Run(SlowGame("wait 0.4"));
        Assert.Equal(2, LastBall.velocity.magnitude, 3);
        Play("wait 0.2");
        Assert.Equal(10, LastBall.velocity.magnitude, 3);
    }

    [Fact]
    public void GravityWellScoresEachFrameKicksASlowBallAndTurns()
    {
        Run(SlowGame("hit GravityWell", "wait 0.04"));
        Assert.InRange(int.Parse(Score("PlayerA")), 40, 838);
        Assert.True(LastBall.velocity.magnitude > 4);
        // Host.Load resets Time.frameCount to 0, so the well must have turned 0.5 degrees on every
        // frame since the scene loaded, not only since the hit.
        Assert.Equal(0.5f * Time.frameCount, Find("GravityWell").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void IndicatorLightIsLitWhileTouchedAndWorthTen()
    {
        Run(Game(_beaterA.Append("hit IndicatorLight").ToArray()));
        Light2D light = Find("IndicatorLight").GetComponent<Light2D>();
        Assert.True(light.enabled);
        Assert.Equal("10", Score("PlayerA"));
        Play("leave IndicatorLight");
        Assert.False(light.enabled);
    }

    [Fact]
    public void CentralBaffleMovesASecondAfterItsTriggerIgnoringHitsWhileMovingThenBack()
    {
        Run(Game("hit CentralBaffleTrigger", "leave CentralBaffleTrigger", "wait 0.9"));
        Transform baffle = Find("CentralBaffle").transform;
        Assert.Equal(3, baffle.position.y, 3);
        // The second trigger comes 2.4 s after the first, while the baffle is moving, and is
        // ignored; the baffle comes to rest at -5. The third trigger, with the baffle at rest,
        // sends it back to 3.
        Play("wait 1.5", "hit CentralBaffleTrigger", "leave CentralBaffleTrigger", "wait 4");
        Assert.Equal(-5, baffle.position.y, 3);
        Play("hit CentralBaffleTrigger", "leave CentralBaffleTrigger", "wait 4.1");
        Assert.Equal(3, baffle.position.y, 3);
    }

    [Fact]
    public void LauncherBaffleTriggerOpensTheBaffleUntilTheBallLeavesIt()
    {
        Run(Game("hit LauncherBaffleTrigger", "wait 0.02"));
        Collider2D gate = Find("LauncherBaffle").GetComponent<Collider2D>();
        Assert.True(gate.isTrigger);
        Play("hit LauncherBaffle", "leave LauncherBaffle");
        Assert.False(gate.isTrigger);
    }

    [Fact]
    public void ABreakFieldReturnsTheBallToThePoolAndCreditsItsPlayer()
    {
        Run(Game("hit BreakFieldB", "wait 0.02"));
        Assert.Empty(Balls);
        Assert.Equal("100", Score("PlayerB"));
        Play("Fire", "wait 0.1");
        // Host.Objects counts inactive objects too, so a single Ball-tagged object means the
        // returned ball was reused for this Fire.
        Assert.Single(Host.Objects, g => g.tag == "Ball");
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ABreakFieldWithABlankTagCreditsThePlayerSetOnItOrNoOne(bool playerSet)
    {
        // Run with no events loads a fresh scene and stays at the title, so the desk prefab can be
        // changed before any game builds its desk.
        Run();
        BreakField field = ((GameObject)Resources.Load("NormalModeDesk")).transform.Find("BreakFieldA").GetComponent<BreakField>();
        // A blank playerTag leaves the field's player as the only one it can credit. Here that is
        // PlayerB or null, and PlayerA gets nothing either way.
        Scene.Field(typeof(BreakField), "playerTag").SetValue(field, "");
        Scene.Field(typeof(BreakField), "player").SetValue(field, playerSet ? GameManager.PlayerB : null);
        Play(Game("hit BreakFieldA", "wait 0.02"));
        Assert.Equal(playerSet ? "100" : "0", Score("PlayerB"));
        Assert.Equal("0", Score("PlayerA"));
        Assert.Empty(Balls);
    }

    /// <summary>A Normal game whose BuffCreater only makes the named buff, passed once by a ball that PlayerA hit.</summary>
    private static GameObject BuffGame(string buff)
    {
        Run();
        // The GameManager's private buff list is cut down by reflection to prefabs with the given
        // name, so BuffCreater can only make that buff.
        Scene.Field(typeof(GameManager), "buffPrefabList").SetValue(GameManager.Instance,
            ((List<GameObject>)Scene.Field(typeof(GameManager), "buffPrefabList").GetValue(GameManager.Instance)).Where(b => b.name == buff).ToList());
        // Play, unlike Run, keeps the scene, and with it the narrowed list.
        Play(Game(_beaterA.Concat(new[] { "hit BuffCreater", "leave BuffCreater" }).ToArray()));
        return Find(buff + "(Clone)");
    }

    [Fact]
    public void BuffCreaterSpawnsOneBuffWithinFiveUnitsPerPass()
    {
        // Fires a second ball and hits BuffCreater again with no leave in between; exactly one
        // buff may exist after that.
        Run(Game("hit BuffCreater", "Fire", "wait 0.1", "hit BuffCreater"));
        Transform buff = Assert.Single(Host.Objects, g => g.name.EndsWith("(Clone)") && g.GetComponent<Device>()).transform;
        // An x from -6 to 4 is five units either side of -1, and y is fixed at 3.
        Assert.InRange(buff.position.x, -6, 4);
        Assert.Equal(3, buff.position.y, 3);
        Play("leave BuffCreater", "hit BuffCreater");
        Assert.Equal(2, Host.Objects.Count(g => g.name.EndsWith("(Clone)") && g.GetComponent<Device>()));
    }

    [Fact]
    public void MoreBallMakesFiveBallsWithTheSameBeaterOnLeaveAndGoes()
    {
        GameObject buff = BuffGame("Buff_MoreBall");
        Play("hit Buff_MoreBall(Clone)", "leave Buff_MoreBall(Clone)", "wait 0.02");
        Assert.Equal(6, Balls.Count);
        Assert.All(Balls, ball => Assert.Same(GameManager.PlayerA, ball.GetComponent<Ball>().beater));
        // The buff must be gone; a destroyed GameObject converts to false.
        Assert.False(buff);
    }

    [Fact]
    public void StrongAddsToTheHittersForceAndGoesOnLeave()
    {
        GameObject buff = BuffGame("Buff_Strong");
        Play("hit Buff_Strong(Clone)");
        Assert.Equal(300, DeskController.Instance.forceA);
        Assert.Equal(200, DeskController.Instance.forceB);
        Play("leave Buff_Strong(Clone)", "wait 0.02");
        Assert.False(buff);
    }

    [Fact]
    public void FxxkFriendStopsTheOtherSideForFiveSecondsOnceThenGoes()
    {
        GameObject buff = BuffGame("FxxkFriend");
        // The first pass, by PlayerA's ball, stops PlayerB. The ball then touches PlayerB's
        // flipper and passes again, and forceA staying at 200 shows that this second pass does
        // nothing.
        Play("hit FxxkFriend(Clone)", "leave FxxkFriend(Clone)", "hit FliperBL", "leave FliperBL", "hit FxxkFriend(Clone)", "leave FxxkFriend(Clone)", "wait 4.9");
        Assert.Equal(0, DeskController.Instance.forceB);
        Assert.Equal(200, DeskController.Instance.forceA);
        Play("wait 0.2");
        Assert.Equal(200, DeskController.Instance.forceB);
        Assert.False(buff);
    }

    [Fact]
    public void BallRainDropsABallEachRepeatTimePushingThoseBornLowUpUntilTheDeskGoes()
    {
        Run("click UIManager ToInfiniteMode", "wait 2", "wait 2", "wait 2", "wait 2");
        Assert.Equal(4, Balls.Count);
        // A ball born at height 3 must not be moving up, and every ball born elsewhere must be.
        Assert.All(Balls, ball => Assert.Equal(ball.transform.position.y != 3, ball.GetComponent<Rigidbody2D>().velocity.y > 0));
        // Once the pause and BackTitle remove the desk, 4 s more must add no ball.
        Play("Esc", "click GameManager BackTitle", "wait 4");
        Assert.Equal(4, Balls.Count);
    }
}
