/*
 * Adds CanvasGroup fades to Popup's show and hide. Show starts the fade-in and opens the popup at
 * once, while Hide waits for the fade-out to end before closing it. SetUpdate(true) makes both
 * fades ignore Unity's time scale, so they still run while the game is paused.
 */
using DG.Tweening;
using OneSignalPush.MiniJSON;
using UnityEngine;
using UnityEngine.UI;

public class DotweenPopup : Popup
{
    [SerializeField]
    protected CanvasGroup m_CanvasGroup;
    [SerializeField]
    protected float m_TimeShow = 0.5f;
    [SerializeField]
    protected float m_TimeHide = 0.5f;
    public override void Awake()
    {
        base.Awake();
        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.DOFade(0, 0f);
        }
    }
    public override void Show()
    {
        if (m_CanvasGroup != null)
        {
            // Stops a hide fade still running, so its end does not close the popup again.
            m_CanvasGroup.DOKill();
            m_CanvasGroup.DOFade(1, m_TimeShow).SetUpdate(true).OnComplete(() =>
            {
                m_CanvasGroup.blocksRaycasts = true;
            });
        }
        base.Show();

    }
    public override void Hide()
    {
        if (m_CanvasGroup != null)
        {
            // Clicks stop as soon as the fade-out starts, and Show turns them back on only after
            // its fade-in ends.
            m_CanvasGroup.blocksRaycasts = false;
            m_CanvasGroup.DOFade(0, m_TimeHide).SetUpdate(true).OnComplete(() =>
            {
                base.Hide();
                IsHided = true;
                m_BgPopup.enabled = false;
                m_Root.gameObject.SetActive(false);
            });
        }
        else
        {
            base.Hide();
        }
    }
}
