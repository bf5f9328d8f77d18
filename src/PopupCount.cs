/*
 * Shows a number that pulses from scale 1 to the target scale once per loop and changes at the end
 * of each pulse. CountDown(n) goes from n to 0 and CountUp(n) goes from 0 to n. After the last
 * pulse the text becomes the start word, OnCompleted fires, and the popup hides m_Speed seconds
 * later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupCount : DotweenPopup
{
    [SerializeField]
    protected Text m_TextCount;
    [SerializeField]
    protected float m_Speed = 1f;
    [SerializeField]
    protected Vector3 m_TargetScale = Vector3.one * 1.5f;
    [SerializeField]
    protected string m_TextStart = "START";
    [SerializeField]
    protected AudioClip m_SfxCount;
    [SerializeField]
    protected AudioClip m_SfxStart;
    public Action OnCompleted;
    public Action OnStepCounted;

    protected int m_Count;
    public void CountDown(int number)
    {
        Show();
        m_Count = number;
        m_TextCount.text = m_Count.ToString();
        // A finished count leaves the text at the target scale, so each count pulses from 1 again.
        m_TextCount.transform.localScale = Vector3.one;
        // With number 3 and speed 1 the tween runs three 1 s loops. The text reads 3, 2, 1, then 0
        // at the third step, and OnCompletedCallback then replaces it with the start word.
        m_TextCount.transform.DOScale(m_TargetScale, m_Speed)
            .SetLoops(number, LoopType.Restart)
            .OnStepComplete(OnStepCountDown)
            .OnComplete(OnCompletedCallback);
    }
    private void OnStepCountUp()
    {
        m_Count++;
        m_TextCount.text = m_Count.ToString();
        if (OnStepCounted != null)
        {
            OnStepCounted();
        }
    }
    private void OnStepCountDown()
    {
        m_Count--;
        m_TextCount.text = m_Count.ToString();
        if (OnStepCounted != null)
        {
            OnStepCounted();
        }
    }

    private void OnCompletedCallback()
    {
        m_TextCount.text = m_TextStart;
        if(OnCompleted != null)
        {
            OnCompleted(); 
        }
        // Invoke calls Hide by name after m_Speed seconds of scaled time.
        Invoke("Hide", m_Speed);
    }
    public void CountUp(int number)
    {
        m_Count = 0;
        Show();
        m_TextCount.text = m_Count.ToString();
        m_TextCount.transform.localScale = Vector3.one;
        m_TextCount.transform.DOScale(m_TargetScale, m_Speed)
            .SetLoops(number, LoopType.Restart)
            .OnStepComplete(OnStepCountUp)
            .OnComplete(OnCompletedCallback);
    }

    
}
