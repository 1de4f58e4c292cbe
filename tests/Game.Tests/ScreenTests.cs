/*
 * Drives the title screen, the staff roll and the clock through fixed frames and checks what each
 * shows at set times. Times count 0.02 s frames: one Step plus Run(t) adds round(t / 0.02) frames,
 * and a scene load shows up as Application.loadedLevelName, which stays null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Scene
{
    [Fact]
    public void TitleScreenFadesThroughTheIntroThenStartLoadsTheStageOnce()
    {
        StartFunc title = new GameObject("Title").AddComponent<StartFunc>();
        Image fader = new GameObject("Fader").AddComponent<Image>();
        title.fader = fader.gameObject;
        title.sanbaeFader = new GameObject("SanbaeFader");
        title.sanbaePanel = new GameObject("SanbaePanel");
        title.headsetFader = new GameObject("HeadsetFader");
        title.headsetPanel = new GameObject("HeadsetPanel");
        AudioSource bgm = new GameObject("Bgm").AddComponent<AudioSource>();
        title.bgmObject = bgm.gameObject;

        // Times below are totals from this frame: Run(3.1f) is 155 frames, so the fader is black
        // at 3.12 s and clear at 4.12 s with the first panel gone and the headset panel up, black
        // again at 8.12 s, clear at 9.12 s, and the Image is disabled by 10.12 s.
        Engine.Step(0.02f);
        Assert.Equal(0, fader.alpha);
        Run(3.1f);
        Assert.Equal(1, fader.alpha);
        Run(1);
        Assert.Equal(0, fader.alpha);
        Assert.False(title.sanbaeFader.activeSelf || title.sanbaePanel.activeSelf);
        Assert.True(title.headsetPanel.activeSelf);
        Run(4);
        Assert.Equal(1, fader.alpha);
        Run(1);
        Assert.Equal(0, fader.alpha);
        Assert.False(title.headsetFader.activeSelf || title.headsetPanel.activeSelf);
        Assert.True(fader.enabled);
        Run(1);
        Assert.False(fader.enabled);

        // Start snaps the fader to black; at 0.5 s the music is near 0.75 and nothing is loaded
        // yet, and by 1.1 s "Stage" is.
        title.OnClickStartBtn();
        Assert.Equal(1, fader.alpha);
        Run(0.5f);
        Assert.True(fader.enabled);
        Assert.Equal(0.75f, bgm.volume, 0.01f);
        Assert.Null(Application.loadedLevelName);
        Run(0.6f);
        Assert.Equal("Stage", Application.loadedLevelName);
        // Clearing the name and running another second shows the load is asked for only once.
        Application.loadedLevelName = null;
        Run(1);
        Assert.Null(Application.loadedLevelName);
    }

    /// <summary>
    /// nowStage 0 shows the exit button and returns to "Stage"; 27 hides it and goes to "Stage_37";
    /// 5 hides it and falls back to "Stage".
    /// </summary>
    [Theory]
    [InlineData(0, true, "Stage")]
    [InlineData(27, false, "Stage_37")]
    [InlineData(5, false, "Stage")]
    public void StaffRollClimbsFadesAndLoadsTheNextScene(int nowStage, bool exitShown, string nextLevel)
    {
        Singleton<DataManager>.Instance.nowStage = nowStage;
        StaffRollController roll = new GameObject("StaffRoll").AddComponent<StaffRollController>();
        AudioSource bgm = roll.gameObject.AddComponent<AudioSource>();
        bgm.volume = 0;
        roll.staffRollObject = new GameObject("Roll");
        RectTransform rollTransform = roll.staffRollObject.AddComponent<RectTransform>();
        Image result = new GameObject("Result").AddComponent<Image>();
        roll.sanbaeObject = result.gameObject;
        roll.exitBtn = new GameObject("Exit");
        roll.exitBtn.SetActive(false);

        Engine.Step(0.02f);
        Assert.Equal(exitShown, roll.exitBtn.activeSelf);
        // One frame plus 499 is 10.00 s: the music has faded in to 1 and the roll has risen to y
        // 470.
        Run(9.98f);
        Assert.Equal(1, bgm.volume, 0.01f);
        Assert.Equal(470, rollTransform.localPosition.y, 0.1f);

        // At 60.9 s the roll rests just above 2000 and the result image is opaque; it clears
        // within a second as the music drops toward 0.7, and the load comes between 4 and 5 s
        // after 60.9 s.
        Run(50.9f);
        Assert.InRange(rollTransform.localPosition.y, 2000, 2001);
        Assert.Equal(1, result.alpha);
        Run(1);
        Assert.Equal(0, result.alpha);
        Assert.Equal(0.7f, bgm.volume, 0.05f);
        Run(3);
        Assert.Null(Application.loadedLevelName);
        Run(1);
        Assert.Equal(nextLevel, Application.loadedLevelName);
    }

    [Fact]
    public void StaffRollExitButtonLoadsTheStage()
    {
        new GameObject("StaffRoll").AddComponent<StaffRollController>().exitBtnCallback();
        Assert.Equal("Stage", Application.loadedLevelName);
    }

    [Fact]
    public void ClockShowsMinutesAndWholeSeconds()
    {
        Text clock = new GameObject("Clock").AddComponent<Text>();
        clock.gameObject.AddComponent<Sec>();
        // One frame plus Run(75.38f) is 3770 frames, 75.4 s, shown as "1 : 15" with the fraction
        // dropped.
        Engine.Step(0.02f);
        Assert.Equal("0 : 0", clock.text);
        Run(75.38f);
        Assert.Equal("1 : 15", clock.text);
    }
}
