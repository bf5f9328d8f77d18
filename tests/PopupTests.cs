using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : GameTest
{
    /// <summary>One finished level's check, then whether the prompt is up.</summary>
    static bool Prompted(PopupRateUs rate)
    {
        rate.CheckIfPromptRateDialogue();
        Program.Run("wait 1");
        return Shown("RateUsRoot");
    }

    [Fact]
    public void RateUsAppearsOnTheThirdLevelAndYesOpensTheStore()
    {
        Scenes.Start();
        var rate = PopUpCommon.Instance.RateUs;
        // The prompt appears on the third finished level.
        Assert.False(Prompted(rate));
        Assert.False(Prompted(rate));
        Assert.True(Prompted(rate));
        Assert.False(Shown("RateStars"));

        // Yes with the stars hidden opens the store page for Application.identifier. After that,
        // the prompt never comes back.
        Assert.Contains("OpenURL: market://details?id=com.example.hammerclimb", Play("press RateYes", "wait 1"));
        Assert.False(Shown("RateUsRoot"));
        Assert.False(Prompted(rate));
    }

    [Fact]
    public void RateUsLaterRestartsTheCountAndNoEndsIt()
    {
        Scenes.Start();
        var rate = PopUpCommon.Instance.RateUs;
        // Starting at two played levels, the next check prompts. Later starts the count of three
        // over, and after No, no prompt comes even at count 5.
        PlayerPrefs.SetInt("NUMOFLEVELPLAYED", 2);
        Assert.True(Prompted(rate));
        Play("press RateLater", "wait 1");
        Assert.False(Prompted(rate));
        Assert.False(Prompted(rate));
        Assert.True(Prompted(rate));
        Play("press RateNo", "wait 1");
        PlayerPrefs.SetInt("NUMOFLEVELPLAYED", 5);
        Assert.False(Prompted(rate));
    }

    [Fact]
    public void RateUsServerStatusTurnsTheStarsOnAndTheyDecide()
    {
        // The status file is named after Application.identifier and lives in a fresh temporary
        // folder, so tests do not share it.
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string file = Path.Combine(folder, Application.identifier + ".txt");
        Environment.SetEnvironmentVariable(Scenes.RateUsServerVariable, new Uri(folder + "/").AbsoluteUri);
        try
        {
            // A "yes" status turns the star slider on when the popup shows.
            File.WriteAllText(file, "yes\n");
            Scenes.Start();
            var rate = PopUpCommon.Instance.RateUs;
            rate.Show();
            Play("wait 1");
            Assert.True(Shown("RateStars"));
            Play("press RateYes");
            // Pressing Yes before a star is picked only shows a notice.
            Assert.StartsWith("Number star is not selected!", Find<Text>("NotifyText").text);
            // Three stars open a feedback mail, while four stars open the store.
            Assert.Contains("OpenURL: mailto:feedback@game-studio.example?subject=Feedback&body=Request%20some%20features%3A%20%0A", Play("slider RateStars 3", "press RateYes"));
            Play("wait 1");
            rate.Show();
            Assert.Contains("OpenURL: market://", Play("wait 1", "slider RateStars 4", "press RateYes"));

            // With a status of "NO" and a fresh start, the stars stay hidden.
            File.WriteAllText(file, "NO\n");
            Engine.Reset();
            Scenes.Start();
            PopUpCommon.Instance.RateUs.Show();
            Play("wait 1");
            Assert.False(Shown("RateStars"));
        }
        finally
        {
            // Clearing the variable and deleting the folder keeps later tests from seeing a
            // server.
            Environment.SetEnvironmentVariable(Scenes.RateUsServerVariable, null);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void CounterCountsDownAndUpWithAPulseThenStartsAndHides()
    {
        Scenes.Start();
        var counter = PopUpCommon.Instance.Counter;
        var text = Find<Text>("CounterText");
        int steps = 0, completed = 0;
        counter.OnStepCounted += () => steps++;
        counter.OnCompleted += () => completed++;
        // CountDown(3) shows "3" at once. At 1.5 s it shows "2" while pulsing at 1.2–1.3 scale,
        // and by 3.5 s it shows "START" after three steps and one completion.
        counter.CountDown(3);
        Assert.Equal("3", text.text);
        Play("wait 1.5");
        Assert.Equal("2", text.text);
        Assert.InRange(text.transform.localScale.x, 1.2f, 1.3f);
        Play("wait 2");
        Assert.Equal("START", text.text);
        Assert.Equal(3, steps);
        Assert.Equal(1, completed);
        Play("wait 2");
        Assert.False(Shown("CounterRoot"));

        // The handlers stay attached, so the totals carry over: CountUp(2) adds two steps, giving
        // 5 steps and 2 completions.
        counter.CountUp(2);
        Assert.Equal("0", text.text);
        Play("wait 1.5");
        Assert.Equal("1", text.text);
        Play("wait 1");
        Assert.Equal("START", text.text);
        Assert.Equal(5, steps);
        Assert.Equal(2, completed);
    }

    [Fact]
    public void NoticeFadesInAndOutWhileTheBarRisesAndANewTextRestartsIt()
    {
        Scenes.Start();
        var notify = PopUpCommon.Instance.Notify;
        var group = notify.GetComponent<CanvasGroup>();
        // Half a second in, the notice is halfway faded in and the bar has risen to y 7–8. At 1.5
        // s it is halfway faded out again.
        notify.ShowText("Hello", 2);
        Play("wait 0.5");
        Assert.Equal("Hello", notify.m_TxtNotify.text);
        Assert.InRange(group.alpha, 0.4f, 0.6f);
        Assert.InRange(notify.m_Bar.anchoredPosition.y, 7f, 8f);
        Play("wait 1");
        Assert.InRange(group.alpha, 0.4f, 0.6f);

        // A new text restarts the rise and the timing, so the notice is still up 1.5 s later and
        // gone after 3 s.
        notify.ShowText("Again", 2);
        Play("wait 0.5");
        Assert.InRange(notify.m_Bar.anchoredPosition.y, 7f, 8f);
        Play("wait 1");
        Assert.True(Shown("NotifyRoot"));
        Assert.Equal("Again", notify.m_TxtNotify.text);
        Play("wait 1.5");
        Assert.False(Shown("NotifyRoot"));
    }
}
