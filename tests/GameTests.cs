// Menus, games, launching, flippers, tilt, pause, debug balls, credits, the search light and the
// frame rate.
using System.Linq;
using UnityEngine;
using Xunit;
using static Events;

public class GameTests
{
    [Fact]
    public void MenuClicksOpenPanelsAndSetTheScreen()
    {
        Run("click TitlePanel SetActive false", "click ModePanel SetActive true", "click UIManager TurnToOptionPanel",
            "click AboutPanel SetActive true", "click UIManager SwitchScreenMode false", "click UIManager ShowPausePanel true");
        Assert.False(Find("TitlePanel").activeSelf);
        Assert.All(new[] { "ModePanel", "OptionPanel", "AboutPanel", "PausePanel" }, panel => Assert.True(Find(panel).activeSelf));
        Assert.False(Screen.fullScreen);
    }

    [Theory]
    [InlineData("OptionPanel", false)]
    [InlineData("ModePanel", false)]
    [InlineData("AboutPanel", false)]
    [InlineData("OptionPanel", true)]
    public void EscClosesAPanelAndShowsTheTitleOrThePauseItCameFrom(string panel, bool fromPause)
    {
        // Esc must close the open panel and bring back the pause panel if it was shown, otherwise
        // the title.
        Run("click TitlePanel SetActive false", $"click UIManager ShowPausePanel {fromPause}", $"click {panel} SetActive true", "Esc");
        Assert.False(Find(panel).activeSelf);
        Assert.Equal(!fromPause, Find("TitlePanel").activeSelf);
        Assert.Equal(fromPause, Find("PausePanel").activeSelf);
    }

    [Theory]
    [InlineData("ToNormalMode", 5)]
    [InlineData("ToMatchMode", 10)]
    [InlineData("ToInfiniteMode", 99999)]
    [InlineData("ToPayMode", 99999)]
    public void EachModeStartsAGameOnItsDesk(string mode, int allowance)
    {
        Run("click TitlePanel SetActive false", "click ModePanel SetActive true", $"click UIManager {mode}");
        Assert.True(Find("Desk(Clone)").activeInHierarchy);
        // Host.Objects includes inactive objects, so BallRain must not exist at all outside
        // Infinite mode.
        Assert.Equal(mode == "ToInfiniteMode", Host.Objects.Any(g => g.name == "BallRain"));
        foreach (string fliper in new[] { "FliperAL", "FliperAR", "FliperBL", "FliperBR" })
        {
            Fliper component = Find(fliper).GetComponent<Fliper>();
            // fliper[6] is the side letter in names such as FliperAL, so A flippers must belong to
            // PlayerA and B flippers to PlayerB. The private owner field is read by reflection.
            Assert.Same(fliper[6] == 'A' ? GameManager.PlayerA : GameManager.PlayerB, Scene.Field(typeof(Fliper), "owner").GetValue(component));
        }
        Assert.Equal("0", Score("PlayerA"));
        Assert.Equal("0", Score("PlayerB"));
        // The ball allowance each mode starts with: 5 for Normal, 10 for Match and 99999 for
        // Infinite and Pay.
        Assert.Equal(allowance, GameManager.Instance.ballCount);
        Assert.False(Find("ModePanel").activeSelf);
    }

    [Fact]
    public void FireLaunchesOneBallUpFromFirePoint()
    {
        Run(Game());
        Ball ball = Assert.Single(Balls).GetComponent<Ball>();
        Assert.Equal(4, ball.transform.position.x, 3);
        Assert.Equal(new Vector2(0, 10), ball.rb.velocity);
    }

    [Fact]
    public void NothingLaunchesPastTheAllowanceAndANewGameHasItAgain()
    {
        string[] fiveFires = Enumerable.Repeat(new[] { "Fire", "wait 0.1" }, 5).SelectMany(l => l).ToArray();
        // Five Fire-and-wait pairs use up the Normal allowance, so the sixth Fire must launch
        // nothing.
        Run(fiveFires.Prepend("click UIManager ToNormalMode").Concat(new[] { "Fire", "wait 0.1" }).ToArray());
        Assert.Equal(5, Balls.Count);
        // After returning to the title, a new Normal game's Fire must work again, which brings the
        // active balls to six.
        Run(fiveFires.Prepend("click UIManager ToNormalMode")
            .Concat(new[] { "Esc", "click GameManager BackTitle", "wait 0.1", "click UIManager ToNormalMode", "Fire", "wait 0.1" }).ToArray());
        Assert.Equal(6, Balls.Count);
    }

    [Fact]
    public void FlipperActionsSwitchTorqueAndAFlipperMakesItsOwnerTheBeater()
    {
        // LA and RB are pressed twice, RA once and BL never. The expected angular velocities are
        // 20, -20, -40 and 0: one press leaves magnitude 40, two leave 20, and left and right turn
        // opposite ways.
        Run(Game("Flip_LA", "Flip_RA", "Flip_RB", "wait 0.1", "Flip_LA", "Flip_RB", "wait 0.1",
            "hit FliperAL", "leave FliperAL", "hit BuncyBaffle"));
        Assert.Equal(20, Find("FliperAL").GetComponent<Rigidbody2D>().angularVelocity, 3);
        Assert.Equal(-40, Find("FliperAR").GetComponent<Rigidbody2D>().angularVelocity, 3);
        Assert.Equal(-20, Find("FliperBR").GetComponent<Rigidbody2D>().angularVelocity, 3);
        Assert.Equal(0, Find("FliperBL").GetComponent<Rigidbody2D>().angularVelocity);
        Assert.Same(GameManager.PlayerA, LastBall.GetComponent<Ball>().beater);
        Assert.Equal("50", Score("PlayerA"));
    }

    [Fact]
    public void TiltTurnsTheDeskAndZoomsTheCameraOut()
    {
        Run("click UIManager ToNormalMode", "Rotate_A", "wait 0.1", "Rotate_A", "wait 0.1");
        Assert.Equal(20, Find("Desk(Clone)").transform.eulerAngles.z, 3);
        Assert.Equal(7.5f, Camera.main.orthographicSize, 3);
    }

    [Fact]
    public void AStepToTheLimitIsUndoneAndTheOtherSideCanStillTiltBack()
    {
        // The third tilt would pass the limit and is undone, so the desk stays at 20.
        Run("click UIManager ToNormalMode", "Rotate_A", "wait 0.1", "Rotate_A", "wait 0.1", "Rotate_A", "wait 0.1");
        Assert.Equal(20, Find("Desk(Clone)").transform.eulerAngles.z, 3);
        Play("Rotate_B", "wait 1");
        Assert.Equal(10, Find("Desk(Clone)").transform.eulerAngles.z, 3);
        // Both sides tilting in one frame must start tweens on the desk, and a second later the
        // desk is back at 10 degrees.
        Play("Rotate_A", "Rotate_B", "wait 0.1");
        Assert.NotEmpty(Find("Desk(Clone)").GetComponents<iTween>());
        Play("wait 1");
        Assert.Equal(10, Find("Desk(Clone)").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void EscPausesAndIgnoresInputThenResumes()
    {
        // While paused the time scale is 0 and Fire is ignored, so only the first ball is active.
        Run(Game("Esc", "Fire", "wait 0.1"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Single(Balls);
        Play("Esc", "Fire", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Balls.Count);
    }

    [Fact]
    public void BackTitleFromPauseRemovesTheDeskAndTheNextGameRuns()
    {
        Run(Game("Esc", "click GameManager BackTitle", "click UIManager ShowPausePanel false", "wait 0.1"));
        Assert.DoesNotContain(Host.Objects, g => g.name == "Desk(Clone)");
        Assert.True(Find("TitlePanel").activeSelf);
        // The first ball stays active beside the new one, and the new ball flies up at exactly 10.
        Play("click UIManager ToNormalMode", "Fire", "wait 0.1");
        Assert.Equal(2, Balls.Count);
        Assert.Equal(10, LastBall.velocity.y);
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        // The output must still end with quit even though show comes after Quit. Carriage returns
        // are removed first, so either newline style passes.
        string output = Run("click GameManager Quit", "show");
        Assert.EndsWith("quit\n", output.Replace("\r", ""));
    }

    [Fact]
    public void DebugModeMakesABallWhereTheMouseClicksAndNoneWithoutIt()
    {
        Run("click UIManager ToNormalMode", "mouse 1068 540", "wait 0.1");
        Assert.Empty(Balls);
        Play("Debug", "mouse 1068 540", "wait 0.1");
        // With Debug on, the click at (1068, 540) must make one ball at world point (1, 0).
        Assert.Equal(new Vector2(1, 0), (Vector2)Assert.Single(Balls).transform.position);
    }

    [Fact]
    public void OpeningAboutScrollsTheCreditsAndClosingPutsThemBack()
    {
        Run("click AboutPanel SetActive true", "wait 1");
        RectTransform credits = Find("Credits").GetComponent<RectTransform>();
        Assert.Equal(10, credits.anchoredPosition.y, 1);
        Play("Esc");
        Assert.Equal(Vector2.zero, credits.anchoredPosition);
    }

    [Fact]
    public void TheSearchLightSwingsTo60AndBack()
    {
        Run("wait 10");
        Assert.Equal(60, Find("SearchLight").transform.eulerAngles.z, 0);
        Play("wait 10");
        Assert.Equal(0, Find("SearchLight").transform.eulerAngles.z, 0);
    }

    [Fact]
    public void ShowPrintsTheSmoothedFrameTime()
    {
        // 20 ms per frame gives 1000 / 20 = 50 fps.
        Assert.Contains("label 20.0 ms (50 fps)", Run("wait 2", "show"));
    }
}
