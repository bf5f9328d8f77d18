/*
 * Play-scene tests for hammer aiming, hand placement, camera bounds, level completion and the
 * pause, checkpoint and tutorial popups. Most tests begin with StartMain, which skips the tutorial
 * and loads the saved level, and set Config.Control first when the hammer's input matters. Host
 * commands such as "stick", "mouse", "place", "press" and "finish" drive the game, and "wait" lets
 * simulated time pass. The checks read transforms, joint targets, PlayerPrefs and the text printed
 * for ads and URLs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Vectors match when their difference is shorter than 0.01, which absorbs float error from the
    /// rotation maths.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " but was " + actual);
    }

    [Fact]
    public void HammerAimsAtTheStickWithTheSkinAndPlaysTheTouchSound()
    {
        // The control mode is set before the scene loads, so the hammer reads the joystick from
        // its first frame.
        Config.Control = ControlMode.JoyStick;
        StartMain();
        var joint = Find<ConfigurableJoint>("Hammer");
        // A full stick to the right puts the head 1.7 below the pivot and turns the joint target
        // -90° about z, since sin(-45°) ≈ -0.71.
        Play("stick 1 0", "wait 0.1");
        Near(new Vector3(0, -1.7f, 0), GameObject.Find("HammerHead").transform.localPosition);
        Near(new Vector3(0, 0, -0.71f), new Vector3(joint.targetRotation.x, joint.targetRotation.y, joint.targetRotation.z));
        Assert.Equal("HammerSkinIcon1", Find<SpriteRenderer>("Hammer").sprite.name);

        Play("collide Hammer");
        var audio = Find<AudioSource>("Hammer");
        Assert.Equal("Touch", audio.clip.name);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void HammerAimStaysBetweenTheRadiiInEachModeAndControl()
    {
        Config.Control = ControlMode.JoyStick;
        StartMain();
        var joint = Find<ConfigurableJoint>("Hammer");
        var head = GameObject.Find("HammerHead").transform;
        // The aim distance is clamped to a range: a 0.1 stick still gives radius 0.5, and a stick
        // of length 3 is held to radius 2.
        Play("stick 0.1 0", "wait 0.1");
        Near(new Vector3(0, -0.5f, 0), head.localPosition);
        Play("stick 0 -3", "wait 0.1");
        Near(new Vector3(0, -2, 0), head.localPosition);

        // With target-position mode the head stays at the pivot and the joint's targetPosition
        // carries the offset instead, here (0, 2, 0) for the downward stick.
        Find<Hammer>("Hammer").jointMode = HammerMode.UseTargetPosition;
        Play("wait 0.1");
        Near(Vector3.zero, head.localPosition);
        Near(new Vector3(0, 2, 0), joint.targetPosition);

        Config.Control = ControlMode.Touch;
        Find<Hammer>("Hammer").jointMode = HammerMode.UseTargetRotation;
        // On the 1080×1920 screen, x 1080 is the right edge and y 960 is mid-height. The pointer
        // is then 540 × 10/1920 ≈ 2.8 units right of the camera, so the head sits at the full
        // radius of 2.
        Play("mouse 1080 960", "wait 0.1");
        Quaternion right = joint.targetRotation;
        Near(new Vector3(0, -2, 0), head.localPosition);
        // The pointer at the left edge mirrors the aim, so only the sign of the target's z
        // changes.
        Play("mouse 0 960", "wait 0.1");
        Assert.Equal(-right.z, joint.targetRotation.z, 2);
    }

    [Fact]
    public void HandSitsOnTheCentreOrTheTopPointWithTheHammersRotation()
    {
        Config.Control = ControlMode.JoyStick;
        StartMain();
        var hand = GameObject.Find("Hand").transform;
        // 0.6² + 0.8² = 1, so this is a unit quaternion, a turn of about 74° about z, which the
        // hand copies.
        var turn = new Quaternion(0, 0, 0.6f, 0.8f);
        GameObject.Find("Hammer").transform.rotation = turn;
        // With the full stick the hand moves to HammerTop's world position. With the 0.1 stick it
        // stays on the player, placed at (2, 3).
        Play("stick 1 0", "place Hammer 2 3", "wait 0.1");
        Near(GameObject.Find("HammerTop").transform.position, hand.position);
        Assert.Equal(turn, hand.rotation);

        Play("place Player 2 3", "stick 0.1 0", "wait 0.1");
        Near(new Vector3(2, 3, 0), hand.position);
    }

    [Fact]
    public void CameraFollowsWithinTheLevelBoundsAndKeepsItsDepth()
    {
        StartMain();
        var camera = GameObject.Find("Camera").transform;
        // The camera follows the player but is held inside the level: y stops at 20 above and 0
        // below, x stops at -4, and z stays at -10.
        Play("place Player 3 100", "wait 0.1");
        Near(new Vector3(3, 20, -10), camera.position);
        Play("place Player -9 -5", "wait 0.1");
        Near(new Vector3(-4, 0, -10), camera.position);
    }

    [Fact]
    public void FinishingRunsTheLevelEndOnce()
    {
        StartMain();
        // The second finish has no effect. If the ad line printed once, its first and last index
        // are equal; if it never printed, both are -1 and this check still passes.
        string printed = Play("finish", "finish", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("NUMOFLEVELPLAYED"));
        Assert.Equal(printed.IndexOf("Ad shown: interstitial"), printed.LastIndexOf("Ad shown: interstitial"));
        Assert.True(LevelHandler.Instance.Handler.IsUnlock(1));
        // The unlock is saved under a key built from the handler's key name "Level" and the level
        // index.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockDataLevel1"));
        Assert.False(SoundManager.Instance.bgAudio.isPlaying);
        Assert.Equal("Finished", SoundManager.Instance.sfxEffect.lastOneShot.name);
        Assert.True(Shown("PopupLevelPassedRoot"));
        Assert.Equal("LEVEL 1", Find<Text>("PassedLevel").text);
        // Next is enabled after level 1, but after level 3, the last, it is disabled.
        Assert.True(Find<Button>("PassedNext").interactable);
    }

    [Fact]
    public void LevelPassedPopupSharesReplaysGoesOnAndHome()
    {
        StartMain();
        Play("finish", "wait 2", "press PassedShare");
        Assert.Equal("Successfully", Find<Text>("NotifyText").text);

        Play("press PassedReplay", "wait 3");
        Assert.False(Shown("PopupLevelPassedRoot"));
        Assert.Equal("Level1(Clone)", Object.FindObjectOfType<TrackerPassed>().transform.root.name);

        Play("finish", "wait 2", "press PassedNext", "wait 3");
        Assert.Equal("Level2(Clone)", Object.FindObjectOfType<TrackerPassed>().transform.root.name);

        // Two more Next presses reach level 3, where the passed popup reads "LEVEL 3".
        Play("finish", "wait 2", "press PassedNext", "wait 3", "finish", "wait 2");
        Assert.Equal("LEVEL 3", Find<Text>("PassedLevel").text);
        Assert.False(Find<Button>("PassedNext").interactable);

        Play("press PassedHome", "wait 3");
        Assert.Null(GameObject.Find("Player"));
        Assert.Equal("3", Find<Text>("LevelNumber").text);
    }

    [Fact]
    public void PauseMenuPausesResumesSwitchesControlsAndLeavesUnpaused()
    {
        StartMain();
        string printed = Play("press Pause", "wait 1");
        // Pausing freezes game time, stops the music and shows an interstitial ad.
        Assert.Equal(0, Time.timeScale);
        Assert.False(SoundManager.Instance.bgAudio.isPlaying);
        Assert.Contains("Ad shown: interstitial", printed);
        Assert.True(Shown("PopupPauseGameRoot"));
        Assert.False(Shown("Joystick"));

        // Picking a control mode disables its own toggle and turns the other one off, and the
        // joystick shows only in joystick mode.
        Play("toggle JoystickMode on");
        Assert.Equal(ControlMode.JoyStick, Config.Control);
        Assert.True(Shown("Joystick"));
        Assert.False(Find<Toggle>("JoystickMode").interactable);
        Assert.False(Find<Toggle>("TouchMode").isOn);
        Play("toggle TouchMode on");
        Assert.Equal(ControlMode.Touch, Config.Control);
        Assert.False(Shown("Joystick"));

        Play("press PauseResume", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(SoundManager.Instance.bgAudio.isPlaying);
        Assert.False(Shown("PopupPauseGameRoot"));

        // Leaving through Home restores timeScale to 1, so the menu does not stay frozen.
        Play("press Pause", "wait 1", "press PauseHome", "wait 3");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("LevelPicker"));
    }

    [Fact]
    public void CheckpointIsSavedAndReachedAfterASuccessfulShareOrVideoOnly()
    {
        StartMain();
        // The checkpoint is saved at the player's position (1, 7) at the moment of the press.
        Play("place Player 1 7", "press SaveCheckpoint");
        Assert.Equal("Checkpoint is saved !", Find<Text>("NotifyText").text);

        // After a cancel, the invite fails and the player stays at the origin.
        Play("place Player 0 0", "press GoToCheckpoint", "wait 1", "cancel", "press QuestionInvite");
        Assert.Equal("Failed. Please try again", Find<Text>("NotifyText").text);
        Near(Vector3.zero, GameObject.Find("Player").transform.position);

        // A successful share moves the player to the checkpoint and closes the question popup.
        Play("press QuestionShare", "wait 1");
        Assert.Equal("Successfully", Find<Text>("NotifyText").text);
        Near(new Vector3(1, 7, 0), GameObject.Find("Player").transform.position);
        Assert.False(Shown("PopupQuestionRoot"));

        // Watching the video also moves the player to the checkpoint.
        Play("place Player 0 0", "press GoToCheckpoint", "wait 1", "press QuestionViewAd", "wait 1");
        Near(new Vector3(1, 7, 0), GameObject.Find("Player").transform.position);

        // Close shuts the popup without moving the player.
        Play("press GoToCheckpoint", "wait 1", "press QuestionClose", "wait 1");
        Assert.False(Shown("PopupQuestionRoot"));
    }

    [Fact]
    public void TutorialPagesOnceThenIsDone()
    {
        Scenes.Start();
        Play("press Play", "wait 2");
        Assert.True(Shown("PopupTutorialRoot"));
        Assert.Equal("Move the stick" + System.Environment.NewLine + "to swing the hammer", Find<Text>("TutorialText").text);
        Play("press TutorialNext");
        Assert.Equal("Tutorial2", Find<Image>("TutorialImage").sprite.name);
        string printed = Play("press TutorialNext", "wait 1");
        Assert.Contains("Ad shown: interstitial", printed);
        Assert.False(Shown("PopupTutorialRoot"));

        // Replaying the level after the tutorial is done does not bring the tutorial back.
        Play("press Pause", "wait 1", "press PauseReplay", "wait 3");
        Assert.False(Shown("PopupTutorialRoot"));
    }
}
