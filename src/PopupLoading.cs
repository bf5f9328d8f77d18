/*
 * Full-screen loading popup whose background image fades in and out, with optional text and two
 * icon objects. A coroutine started in Start cycles the text through "Loading " followed by one,
 * two, three and then no dots, every 0.3 s. Show(Action) fades in and then calls back, and
 * Hide(Action) fades out, closes and then calls back. Show(float, bool) waits, fades in and then
 * fades out again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using System.Collections;
using System.Collections.Generic;
using System;
public class PopupLoading : DotweenPopup {

    [SerializeField]
    protected Text m_TextLoading;
    [SerializeField]
    protected GameObject m_L1;
    [SerializeField]
    protected GameObject m_L2;

    private const string LoadingText = "Loading ";
    private const string Dot = ".";
    private const int MaxCountDot = 3;
    private int m_CountDot;
    private string m_Dot = string.Empty;

    protected void Start()
    {
        StartCoroutine(DotAnimation());
    }

    public void EnableIcon(bool enable)
    {
        m_TextLoading.gameObject.SetActive(enable);
        m_L1.SetActive(enable);
        m_L2.SetActive(enable);
    }
    private void CalculateDot()
    {
        m_Dot = string.Empty;
        m_CountDot++;
        if (m_CountDot > MaxCountDot)
        {
            m_CountDot = 0;
        }
        for (int i =0; i< m_CountDot; i++)
        {
            m_Dot += Dot;   
        }
    }
    public void Show(float time = 0f, bool isShowIcon = false)
    {
        EnableIcon(isShowIcon);
        base.Show();

        Sequence seq = DOTween.Sequence();
        seq.Append(m_BgPopup.DOFade(1f, m_TimeShow));
        // PrependInterval puts the delay before the fade-in even though it is added afterwards.
        // With time 1 and both fade times 0.5, the fade-in runs from 1 s to 1.5 s, and the
        // fade-out ends and calls Hide at 2 s.
        seq.PrependInterval(time);
        seq.Append(m_BgPopup.DOFade(0f, m_TimeHide).OnComplete(Hide));
        seq.Play();
    }
    public void Show(Action OnCompleted = null)
    {
        base.Show();
        m_BgPopup.DOFade(1f, m_TimeShow).OnComplete(()=> 
        {
            if(OnCompleted!= null)
            {
                OnCompleted();
            }
        });
    }
    public void Hide(Action OnCompleted = null)
    {
        m_BgPopup.DOFade(0f, m_TimeHide).OnComplete(()=> 
        {
            base.Hide();
            if(OnCompleted!= null)
            {
                OnCompleted();
            }
            
        });
    }

    IEnumerator DotAnimation()
    {
        while (true)
        {
            CalculateDot();
            m_TextLoading.text = LoadingText  + m_Dot;
            yield return new WaitForSeconds(0.3f);
        }
    }
}
