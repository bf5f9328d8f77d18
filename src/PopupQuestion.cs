/*
 * A popup that offers three actions (a Facebook share, a Facebook invite or a rewarded video ad);
 * when one of them succeeds, the player is moved back to a position saved in PlayerPrefs. Start
 * wires the four buttons and subscribes the same OnActionStatus handler to the share, invite and
 * reward-result callbacks, and OnDestroy removes each of these. The result is handled the same way
 * whichever action produced it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupQuestion : DotweenPopup
{
    [SerializeField]
    protected Button m_ShareButton;
    [SerializeField]
    protected Button m_InviteButton;
    [SerializeField]
    protected Button m_ViewAdButton;
    [SerializeField]
    protected Button m_CloseButton;

    private void Start()
    {
        m_ShareButton.onClick.AddListener(OnShareButton);
        m_InviteButton.onClick.AddListener(OnInviteButton);
        m_ViewAdButton.onClick.AddListener(OnviewAdButton);
        m_CloseButton.onClick.AddListener(OnCloseButton);
        // The share, invite and ad callbacks all point at one handler, so any success teleports
        // the player and hides the popup.
        Facebook.FBManager.Instance.ShareListener(OnActionStatus);
        Facebook.FBManager.Instance.InviteListener(OnActionStatus);
        Admob.Instance.viewRewardResult += OnActionStatus;
    }

    private void OnActionSuccessed()
    {
        int index = LevelHandler.Instance.Handler.Index;
        // The key is the checkpoint prefix followed by the level index; for index 2 the three
        // reads use that prefix plus 2X, 2Y and 2Z.
        string checkPoint = $"{GameController.KeyCheckPointHandler}{index}";
        // A missing key yields 0, so with no saved position the player is moved to the world
        // origin.
        float x = PlayerPrefs.GetFloat($"{checkPoint}X", 0);
        float y = PlayerPrefs.GetFloat($"{checkPoint}Y", 0);
        float z = PlayerPrefs.GetFloat($"{checkPoint}Z", 0);
        GameController.Instance.player.position = new Vector3(x, y, z);
        Hide();
    }

    private void OnActionStatus(bool result)
    {
        if (result)
        {
            // The notice comes before OnActionSuccessed, which calls Hide, so the message still
            // appears as the popup closes.
            PopUpCommon.Instance.Notify.ShowText("Successfully", 3);
            OnActionSuccessed();
        }
        else
        {
            OnActionFailed();
            PopUpCommon.Instance.Notify.ShowText("Failed. Please try again", 3);
        }
    }

    void OnShareButton()
    {
        Facebook.FBManager.Instance.ShareApp();
    }

    void OnInviteButton()
    {
        Facebook.FBManager.Instance.Invite();
    }

    void OnActionFailed()
    {

    }

    void OnviewAdButton()
    {
        Admob.Instance.ShowRewardBasedVideo();
    }

    private void OnCloseButton()
    {
        Hide();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        m_ShareButton.onClick.RemoveListener(OnShareButton);
        m_InviteButton.onClick.RemoveListener(OnInviteButton);
        m_ViewAdButton.onClick.RemoveListener(OnviewAdButton);
        m_CloseButton.onClick.RemoveListener(OnCloseButton);
        Facebook.FBManager.Instance.RemoveShareListener(OnActionStatus);
        Facebook.FBManager.Instance.RemoveInviteListener(OnActionStatus);
        // The reward result is only unsubscribed when it currently holds a handler.
        if (Admob.Instance.viewRewardResult != null)
            Admob.Instance.viewRewardResult -= OnActionStatus;
    }
}
