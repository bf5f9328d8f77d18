/*
 * Toast popup. ShowText sets the message, then over showTimer seconds fades the group in for the
 * first half and out for the second. Meanwhile the bar slides from y 0 to y 30, and the popup
 * hides when the slide ends. Calling it again stops the running fades and slide and starts over.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

#region [RequireComponent]
[RequireComponent(typeof(CanvasGroup))]
#endregion

public class PopupNotification : DotweenPopup
{

    public RectTransform m_Bar;
    public Text m_TxtNotify;


    public override void Awake()
    {
        base.Awake();
        m_CanvasGroup.alpha = 0;
        m_CanvasGroup.blocksRaycasts = false;
        m_CanvasGroup.ignoreParentGroups = false;
        m_CanvasGroup.interactable = false;
    }

    public void ShowText(string text = "Notification", float showTimer = 3f)
    {
        Show();
        m_TxtNotify.text = text;
        m_CanvasGroup.DOKill();
        m_Bar.DOKill();
        m_Bar.DOAnchorPosY(0f, 0);
        Sequence seq = DOTween.Sequence();
        seq.Append(m_CanvasGroup.DOFade(1f, showTimer / 2));
        seq.Append(m_CanvasGroup.DOFade(0f, showTimer / 2));
        // The sequence takes the group as its target, so the next DOKill stops it as a whole.
        seq.SetTarget(m_CanvasGroup);
        seq.Play();
        m_Bar.DOAnchorPosY(30f, showTimer).OnComplete(Hide);
    }
}
