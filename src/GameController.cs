/*
 * Holds the game-wide state for pausing and finishing a level, and drives music, ads and level
 * creation when that state changes. Start resets the passed flag and builds the level; LevelPassed
 * runs the completion steps once per level.
 */
using UnityEngine;

public class GameController : Singleton<GameController>
{
    public const string KeyCheckPointHandler = "CheckPointHandler";
    public Transform player;
    public bool IsLevelPassed { get; set; }
    [SerializeField] protected PopupLevelPassed m_PopupPassed;

    private float currentHeight;
    protected bool m_IsPause;
    /// <summary>
    /// Setting true shows an ad, pauses the music and sets timeScale to 0; setting false resumes
    /// the music and sets timeScale to 1.
    /// </summary>
    public bool IsPauseGame
    {
        set
        {
            if (value)
            {
                Admob.Instance.ShowAds();
                SoundManager.Instance.PauseBgMusic();
            }
            else
            {
                SoundManager.Instance.ResumeBgMusic();
            }
            Time.timeScale = value ? 0 : 1;
            m_IsPause = value;
        }
        get
        {
            return m_IsPause;
        }
    }
    private float rotateSpeed = 300;

    protected void Start()
    {
        IsLevelPassed = false;
        SoundManager.Instance.PlayAudio(SoundType.BGMain, true);
        LevelHandler.Instance.Create();
    }

    public void LevelPassed()
    {
        // The flag is set before the completion steps run, so any later call returns early and the
        // unlock, sounds and popup happen only once.
        if (IsLevelPassed)
        {
            return;
        }
        PopUpCommon.Instance.RateUs.CheckIfPromptRateDialogue();
        IsLevelPassed = true;
        Admob.Instance.ShowAds();
        LevelHandler.Instance.Handler.UnlockNext();
        SoundManager.Instance.StopBgMusic();
        SoundManager.Instance.PlayOneShot(SoundType.Finished);
        m_PopupPassed.Show();


    }
}
