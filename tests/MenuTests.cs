/*
 * Tests for the menu, scene loading, level data and popup stack, run against the stub engine. Each
 * test starts a fresh game with Scenes.Start or StartMain and sends host commands through Play,
 * which lets simulated time pass with "wait". It then finds scene objects by name and checks their
 * text, sprites, visibility and the shared singletons. Since GameObject.Find in the stub also
 * returns inactive objects, a null result means the object left the scene, not that it is hidden.
 */
using Game;
using System.Collection.Generic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LevelPickerWrapsShowsLockAndPlaysMainBehindTheCover()
    {
        Scenes.Start();
        Assert.Equal("BGGame", SoundManager.Instance.bgAudio.clip.name);
        Assert.True(SoundManager.Instance.bgAudio.isPlaying);

        // From the first level, Prev wraps round to the last of the three levels, which is still
        // locked, so the lock icon replaces the Play button.
        Play("press Prev");
        Assert.Equal("3", Find<Text>("LevelNumber").text);
        Assert.Equal("LevelPreview3", Find<Image>("Preview").sprite.name);
        Assert.Equal("BgLocked", Find<Image>("LevelBackground").sprite.name);
        Assert.True(Shown("LockIcon"));
        Assert.False(Shown("Play"));
        // Reloading the Menu scene keeps the picked level, so the picker comes back on level 3
        // with Play still hidden.
        SceneLoader.Instance.LoadScene(SceneName.Menu);
        Play("wait 2");
        Assert.Equal("3", Find<Text>("LevelNumber").text);
        Assert.False(Shown("Play"));

        // Next from the last level wraps to level 1, which is unlocked from the start.
        Play("press Next");
        Assert.Equal("1", Find<Text>("LevelNumber").text);
        Assert.Equal("BgUnlocked", Find<Image>("LevelBackground").sprite.name);
        Assert.False(Shown("LockIcon"));
        Assert.True(Shown("Play"));

        Play("press Play", "wait 2");
        Assert.Null(GameObject.Find("LevelPicker"));
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void SceneLoadFadesTheCoverInLoadsThenFadesOutAndTheFlashIsTimed()
    {
        Scenes.Start();
        // The cover is the Image on the Loading popup, taken before the load so its alpha can be
        // read while it fades.
        var cover = PopUpCommon.Instance.Loading.GetComponent<Image>();
        Play("press Play", "wait 0.3");
        // After 0.3 s the cover is nearly opaque but the old scene is still there, so the swap
        // happens only once the cover hides it.
        Assert.InRange(cover.color.a, 0.85f, 0.95f);
        Assert.NotNull(GameObject.Find("LevelPicker"));
        Assert.StartsWith("Loading .", Find<Text>("LoadingText").text);
        string dots = Find<Text>("LoadingText").text;
        Play("wait 0.3");
        // The dots after "Loading" change over time, so two readings 0.3 s apart differ.
        Assert.NotEqual(dots, Find<Text>("LoadingText").text);
        Assert.Null(GameObject.Find("LevelPicker"));
        Assert.NotNull(GameObject.Find("Player"));
        Assert.True(Shown("LoadingRoot"));
        Play("wait 1.2");
        Assert.False(Shown("LoadingRoot"));

        // A direct Show on the loading popup: by 0.9 s the text is up but the cover alpha is still
        // 0, by 1.3 s it is partly faded in, and by 2.7 s the root is hidden.
        PopUpCommon.Instance.Loading.Show(1f, true);
        Play("wait 0.9");
        Assert.True(Shown("LoadingText"));
        Assert.Equal(0, cover.color.a);
        Play("wait 0.4");
        Assert.InRange(cover.color.a, 0.4f, 0.8f);
        Play("wait 1.4");
        Assert.False(Shown("LoadingRoot"));
    }

    [Fact]
    public void LevelStartPlaysMainMusicAndCreateReplacesTheLevel()
    {
        StartMain();
        Assert.Equal("BGMain", SoundManager.Instance.bgAudio.clip.name);
        var finish = Object.FindObjectOfType<TrackerPassed>();
        Assert.Equal("Level1(Clone)", finish.transform.root.name);

        LevelHandler.Instance.Create();
        // The stub's == treats a destroyed object as null, so this shows that Create destroyed the
        // old level before cloning a new one with the same name.
        Assert.True(finish == null);
        Assert.Equal("Level1(Clone)", Object.FindObjectOfType<TrackerPassed>().transform.root.name);
    }

    [Fact]
    public void LevelDataWrapsAndKeepsUnlocksPerKeyName()
    {
        Scenes.Start();
        var levels = LevelHandler.Instance.Handler;
        // With three levels the Index setter wraps: -1 becomes 2 and 3 becomes 0.
        levels.Index = -1;
        Assert.Equal(2, levels.Index);
        levels.Index = 3;
        Assert.Equal(0, levels.Index);
        Assert.True(levels.IsUnlock(0));
        Assert.False(levels.IsUnlock(1));

        // Level 1 is locked, so the current data stays at level 0. UnlockNext unlocks level 2 and
        // moves the current data there, while DataSelected returns the level at Index.
        levels.Index = 1;
        Assert.Same(levels.Data(0), levels.GetCurrentData());
        levels.UnlockNext();
        Assert.True(levels.IsUnlock(2));
        Assert.Same(levels.Data(2), levels.GetCurrentData());
        Assert.Same(levels.Data(1), levels.DataSelected());

        // A second handler with the same key name reads the saved unlocks and index back. The key
        // "World" shares neither, and a free handler has every level unlocked.
        var reloaded = Data("Level", false);
        Assert.True(reloaded.IsUnlock(2));
        Assert.False(reloaded.IsUnlock(1));
        Assert.Equal(2, reloaded.Index);
        var other = Data("World", false);
        Assert.False(other.IsUnlock(2));
        Assert.Equal(0, other.Index);
        Assert.True(Data("Free", true).IsUnlock(2));
    }

    /// <summary>
    /// Builds a handler over three empty levels, with the key name and the level array set by field
    /// name.
    /// </summary>
    static DataHandler Data(string key, bool free)
    {
        var data = new DataHandler { m_IsFree = free };
        Scenes.Set(data, "m_KeyName", key);
        Scenes.Set(data, "m_Data", new[] { new Level(), new Level(), new Level() });
        return Engine.Asset(data);
    }

    [Fact]
    public void PopupStackShowsOnceHidesThePreviousAndResets()
    {
        Scenes.Start();
        var counter = PopUpCommon.Instance.Counter;
        var rate = PopUpCommon.Instance.RateUs;
        // Showing rate over counter hides counter, and rate becomes the top of the stack.
        StackSM.Show(counter);
        StackSM.Show(rate);
        Play("wait 1");
        Assert.True(counter.IsHided);
        Assert.False(rate.IsHided);
        Assert.Same(rate, StackSM.CurrState);

        // After these calls a single Hide still leaves rate shown and current.
        StackSM.Show(rate);
        StackSM.Show(counter, false);
        StackSM.Hide();
        Play("wait 1");
        Assert.False(rate.IsHided);
        Assert.Same(rate, StackSM.CurrState);

        StackSM.Hide();
        Play("wait 1");
        Assert.True(rate.IsHided);
        // Hide on an empty stack does not throw and leaves CurrState null.
        StackSM.Hide();
        Assert.Null(StackSM.CurrState);

        // OnReset empties the stack, so the following Hide does not hide counter.
        StackSM.Show(counter, false);
        StackSM.OnReset();
        StackSM.Hide();
        Play("wait 1");
        Assert.False(counter.IsHided);

        // Stack<T> has no IsEmpty member of its own, so this call reaches an extension method in
        // scope.
        var stack = new Stack<int>();
        Assert.True(stack.IsEmpty());
        stack.Push(1);
        Assert.False(stack.IsEmpty());
    }
}
