/*
 * A tutorial popup that steps through serialized pages of text and image. It shows itself at start
 * only while the first-launch flag is true, which it is by default. Next advances the page; past
 * the last page it shows an ad, clears the flag and hides, so the tutorial does not return.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityCommon;

public class PopupTutorial : DotweenPopup
{
    [SerializeField]
    protected Button m_NextButton;
    [SerializeField]
    protected Text m_TextTutorial;
    [SerializeField]
    protected Image m_ImageTutorial;

    [SerializeField]
    protected TutorialData[] m_Data;

    protected const string KEY_FIRST_LAUNCH = "FirstLaunchGame";
    protected int m_Index;
    protected int m_Count;

    private void Start()
    {
        m_Count = m_Data.Length;
        m_NextButton.onClick.AddListener(OnNextButton);
        bool firstLaunch = PrefsEx.GetBool(KEY_FIRST_LAUNCH, true);
        // The first page is filled even when the popup stays hidden. An empty m_Data makes this
        // indexing throw.
        FillData();
        if (firstLaunch)
        {
            Show();
        }
            
    }

    private void FillData()
    {
        TutorialData data = m_Data[m_Index];
        // Each '@' becomes a line break, so "Tap@Jump" displays on two lines.
        m_TextTutorial.text = data.text.Replace("@",Environment.NewLine);
        m_ImageTutorial.sprite = data.image;
    }

    private void OnNextButton()
    {
        m_Index++;
        if (m_Index < m_Count)
        {
            FillData();
        }
        else
        {
            Admob.Instance.ShowAds();
            PrefsEx.SetBool(KEY_FIRST_LAUNCH, false);
            Hide();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        m_NextButton.onClick.RemoveListener(OnNextButton);
    }

    [Serializable]
    public struct TutorialData
    {
        public string text;
        public Sprite image;
    }
}
