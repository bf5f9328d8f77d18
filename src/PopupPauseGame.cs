/*
 * Pause menu. The pause button sets GameController's pause flag and shows the popup; close and
 * resume clear the flag and hide it, and home and replay clear it and load a scene. Two toggles
 * choose touch or joystick control. The choice is stored in Config.Control, and ControlModeLoader
 * redraws both toggles and shows the joystick only in joystick mode.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

public class PopupPauseGame : DotweenPopup
{
    [SerializeField]
    protected Button m_CloseButton;
    [SerializeField]
    protected Button m_HomeButton;
    [SerializeField]
    protected Button m_ResumeButton;
    [SerializeField]
    protected Button m_ReplayButton;
    [SerializeField]
    protected Button m_PauseButton;

    [SerializeField]
    protected Toggle m_TouchModeButton;
    [SerializeField]
    protected Toggle m_JoyStickModeButton;
    [SerializeField]
    protected GameObject m_JoyStick;


    protected void Start()
    {
        m_CloseButton.onClick.AddListener(OnResumeButton);
        m_HomeButton.onClick.AddListener(OnHomeButton);
        m_ResumeButton.onClick.AddListener(OnResumeButton);
        m_ReplayButton.onClick.AddListener(OnReplayButton);
        m_PauseButton.onClick.AddListener(OnPauseButton);

        // Loads the saved mode before the listeners are added, so setting isOn here does not call
        // OnTouchMode or OnJoyStickMode.
        ControlModeLoader();
        m_TouchModeButton.onValueChanged.AddListener(OnTouchMode);
        m_JoyStickModeButton.onValueChanged.AddListener(OnJoyStickMode);
    }
    /// <summary>
    /// The selected toggle is made non-interactable so it cannot be switched off on its own;
    /// choosing the other toggle is the only way to change mode.
    /// </summary>
    protected void ControlModeLoader()
    {
        ControlMode control = Config.Control;
        if (control == ControlMode.JoyStick)
        {
            m_JoyStickModeButton.isOn = true;
            m_JoyStickModeButton.interactable = false;
            m_TouchModeButton.isOn = false;
            m_TouchModeButton.interactable = true;
        }
        else
        {
            m_JoyStickModeButton.isOn = false;
            m_JoyStickModeButton.interactable = true;
            m_TouchModeButton.isOn = true;
            m_TouchModeButton.interactable = false;
        }
        m_JoyStick.SetActive(control == ControlMode.JoyStick);
    }
    protected void OnTouchMode(bool value)
    {
        // Only the toggle being turned on acts; its partner passes false when turned off and is
        // ignored. Setting isOn inside ControlModeLoader can fire these handlers again, but the
        // mode they would write is the one already stored.
        if (value)
        {
            Config.Control = ControlMode.Touch;
            ControlModeLoader();
        }
    }
    protected void OnJoyStickMode(bool value)
    {
        if (value)
        {
            Config.Control = ControlMode.JoyStick;
            ControlModeLoader();
        }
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
    protected void OnResumeButton()
    {
        GameController.Instance.IsPauseGame = false;
        Hide();
    }
    protected void OnPauseButton()
    {
        GameController.Instance.IsPauseGame = true;
        Show();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        m_CloseButton.onClick.RemoveListener(OnResumeButton);
        m_HomeButton.onClick.RemoveListener(OnHomeButton);
        m_ResumeButton.onClick.RemoveListener(OnResumeButton);
        m_ReplayButton.onClick.RemoveListener(OnReplayButton);
        m_PauseButton.onClick.RemoveListener(OnPauseButton);

        m_TouchModeButton.onValueChanged.RemoveListener(OnTouchMode);
        m_JoyStickModeButton.onValueChanged.RemoveListener(OnJoyStickMode);
    }
}
