/*
 * End-of-level popup with home, replay, next and share buttons. Home, replay and next each clear
 * the pause flag before loading a scene, and next first advances the shared level index. Show
 * fills in the 1-based level number, disables next on the last level and plays an entrance pulse
 * on the share button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupLevelPassed : DotweenPopup
{
    [SerializeField]
    protected Button m_HomeButton;
    [SerializeField]
    protected Button m_NextButton;
    [SerializeField]
    protected Button m_ReplayButton;
    [SerializeField]
    protected Button m_ShareButton;
    [SerializeField]
    protected Image m_ImageShareButton;
    [SerializeField]
    protected Text m_TextLevel;

    protected void Start()
    {
        m_HomeButton.onClick.AddListener(OnHomeButton);
        m_NextButton.onClick.AddListener(OnNextButton);
        m_ReplayButton.onClick.AddListener(OnReplayButton);
        m_ShareButton.onClick.AddListener(OnShare);
    }
    
    protected void OnShare()
    {
        Facebook.FBManager.Instance.ShareSceenShot();
    }
    protected void OnHomeButton()
    {
        GameController.Instance.IsPauseGame = false;
        SceneLoader.Instance.LoadScene(SceneName.Menu);
    }
    protected void OnReplayButton()
    {
        GameController.Instance.IsPauseGame = false;
        SceneLoader.Instance.LoadScene(SceneName.Main);
    }
    protected void OnNextButton()
    {
        DataHandler level = LevelHandler.Instance.Handler;
        level.Index++;

        GameController.Instance.IsPauseGame = false;
        // Only next hides the popup before loading; home and replay load with it still showing.
        Hide();
        SceneLoader.Instance.LoadScene(SceneName.Main);
    }
    public override void Show()
    {
        base.Show();

        DataHandler levelData = LevelHandler.Instance.Handler;
        m_NextButton.interactable = !levelData.IsLast;
        m_TextLevel.text = "LEVEL " + (levelData.Index + 1);
        DoShareAnimationButton();
    }

    protected void DoShareAnimationButton()
    {
        Sequence seq = DOTween.Sequence();
        // From() makes both tweens start at scale 2 and alpha 0 and animate back to the button's
        // current values over 1 s; Join runs them at the same time.
        seq.Append(m_ShareButton.transform.DOScale(2f, 1f).From());
        seq.Join(m_ImageShareButton.DOFade(0f, 1f).From());
        // Runs on unscaled time, so a time scale of zero does not freeze it.
        seq.SetUpdate(true);
        seq.Play();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        m_HomeButton.onClick.RemoveListener(OnHomeButton);
        m_NextButton.onClick.RemoveListener(OnNextButton);
        m_ReplayButton.onClick.RemoveListener(OnReplayButton);
        m_ShareButton.onClick.RemoveListener(OnShare);
    }
}
