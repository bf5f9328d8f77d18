/*
 * A rate-us prompt that appears once enough levels have been counted, and keeps appearing until
 * the player picks Yes or No. DataLoader fetches a per-app text file whose content sets m_Status.
 * When m_Status is true, Show reveals a star slider and a pulsing hand, and Yes routes by rating.
 * When it is false, Yes goes straight to the store. The Yes and No choices set PlayerPrefs flags
 * that stop all later prompts, while Later only resets the level counter.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupRateUs : DotweenPopup
{
    [SerializeField]
    private int m_NumberOfLevelPlayedToShowRateUs = 3;
    [SerializeField]
    private string m_UrlServer = string.Empty;
    [SerializeField]
    private string m_Email = "feedback@game-studio.example";
    [SerializeField]
    private string m_Subject = "Feedback";
    [SerializeField]
    private string m_Body = "Request some features: \n";

    [SerializeField]
    private Button m_YesButton;
    [SerializeField]
    private Button m_NoButton;
    [SerializeField]
    private Button m_LatterButton;
    [SerializeField]
    private Slider m_SliderStar;
    [SerializeField]
    private Transform m_HandIntruction;

    private const string KeyNumOfLevelPlayed = "NUMOFLEVELPLAYED";
    private const string KeyYesClicked = "YesClicked";
    private const string KeyNoClicked = "NoClicked";
    private const string KeyLatterClicked = "LatterClicked";
    private bool m_IsYes;
    private bool m_IsNo;
    /// <summary>
    /// This stays false until the server answers with something other than NO or N, so a failed
    /// request leaves the simple store-only flow.
    /// </summary>
    private bool m_Status = false;

    private const string IOSLinkStore = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
    private const string AndroidLinkStore = "market://details?id=";

    private void Start()
    {
        m_YesButton.onClick.AddListener(OnClickedYes);
        m_NoButton.onClick.AddListener(OnClickedNo);
        m_LatterButton.onClick.AddListener(OnClickedLater);

        // The hand shrinks toward half scale and back each second, without end. SetUpdate(true)
        // runs the tween on unscaled time, so it still animates when Time.timeScale is 0.
        m_HandIntruction.DOScale(0.5f, 1f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
        StartCoroutine(DataLoader());
    }

    void GotoAppStore()
    {
        // iOS gets the fixed store link. Every other platform builds an Android market link from
        // Application.identifier.
        string storeLink = Application.platform == RuntimePlatform.IPhonePlayer
            ? IOSLinkStore
            : AndroidLinkStore + Application.identifier;
        Application.OpenURL(storeLink);
        PlayerPrefs.SetInt(KeyYesClicked, 1);
        PlayerPrefs.Save();
        Hide();
    }

    private void OnClickedYes()
    {
        if (m_Status)
        {
            // A slider value of 0 means no stars were picked, so nothing is opened and the popup
            // stays up.
            if (m_SliderStar.value <= 0)
            {
                PopUpCommon.Instance.Notify.ShowText("Number star is not selected! Please give us the stars for this game.", 3);
            }
            else if (m_SliderStar.value < 4)
            {
                // EscapeURL encodes spaces as '+', which mail clients show literally, so each '+'
                // is swapped for %20.
                m_Subject = WWW.EscapeURL(m_Subject).Replace("+", "%20");
                m_Body = WWW.EscapeURL(m_Body).Replace("+", "%20");
                Application.OpenURL("mailto:" + m_Email + "?subject=" + m_Subject + "&body=" + m_Body);
                PlayerPrefs.SetInt(KeyYesClicked, 1);
                PlayerPrefs.Save();
                Hide();
            }
            else
            {
                GotoAppStore();
            }
        }
        else
            GotoAppStore();
    }

    private void OnClickedLater()
    {
        // Resetting the counter to 0 makes the prompt return only after another full threshold of
        // counted levels.
        PlayerPrefs.SetInt(KeyNumOfLevelPlayed, 0);
        PlayerPrefs.Save();
        Hide();
    }

    IEnumerator DataLoader()
    {
        string fileName = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            fileName = Application.identifier;
        }
        else
        {
            fileName = "YOUR_APP_ID_IOS";
        }

        // On Android the request goes to the base URL followed by the package identifier and .txt.
        m_UrlServer = m_UrlServer + fileName + ".txt";

        WWW www = new WWW(m_UrlServer);
        yield return www;
        // On a request error m_Status keeps its previous value.
        if (string.IsNullOrEmpty(www.error))
        {
            // Surrounding whitespace and letter case are ignored, so " no\n" also switches the
            // rating flow off.
            var trimText = www.text.Trim();
            trimText = trimText.ToUpper();
            Debug.Log("text status" + www.text);
            // The check is an exact match after trimming and upper-casing.
            if (trimText == "NO" || trimText == "N")
                m_Status = false;
            else
                m_Status = true;
        }
        else
        {
            Debug.Log("-------------Cannot connect to server");
        }
    }

    private void OnClickedNo()
    {
        PlayerPrefs.SetInt(KeyNoClicked, 1);
        PlayerPrefs.Save();
        Hide();
    }

    public void CheckIfPromptRateDialogue()
    {
        // Once either Yes or No has been stored, the method returns at once and never counts or
        // shows again.
        m_IsYes = PlayerPrefs.GetInt(KeyYesClicked, 0) > 0;
        m_IsNo = PlayerPrefs.GetInt(KeyNoClicked, 0) > 0;

        if (m_IsYes || m_IsNo)
            return;

        int numLevelPlayed = PlayerPrefs.GetInt(KeyNumOfLevelPlayed, 0);
        numLevelPlayed++;

        // With a threshold of 3 and a stored count of 2, the count becomes 3 and the popup shows.
        // The count is not saved in this branch, so it stays at 2 and every later call shows the
        // popup again until a choice is made.
        if (numLevelPlayed >= m_NumberOfLevelPlayedToShowRateUs)
        {
            Show();
        }
        else
        {
            PlayerPrefs.SetInt(KeyNumOfLevelPlayed, numLevelPlayed);
        }

        PlayerPrefs.Save();
        
    }
    public override void Show()
    {
        base.Show();
        // The star controls match m_Status at the moment Show runs; a later server answer does not
        // change them until the next Show.
        m_HandIntruction.gameObject.SetActive(m_Status);
        m_SliderStar.gameObject.SetActive(m_Status);
    }

}
