/*
 * Drives a level picker. The prev and next buttons step the shared DataHandler's Index. FillData
 * then redraws the preview, background sprite, lock icon, level number and play button for the
 * level that DataSelected returns, and plays a short pulse. Play loads the Main scene. The
 * listeners added in Start are removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelSelected : MonoBehaviour
{
    [SerializeField]
    protected Button m_NextButton;
    [SerializeField]
    protected Button m_PrevButton;
    [SerializeField]
    protected Image m_PreviewImage;
    [SerializeField]
    protected Image m_IconLockImage;
    [SerializeField]
    protected Image m_BgLevel;
    [SerializeField]
    protected Button m_PlayButton;
    [SerializeField]
    protected Sprite m_BgUnlocked;
    [SerializeField]
    protected Sprite m_BgLocked;
    [SerializeField]
    protected Transform m_LevelObject;
    [SerializeField]
    protected Text m_Level;
    protected DataHandler m_Levels;
    protected void Start()
    {
        SoundManager.Instance.PlayAudio(SoundType.BGGame, true);
        m_Levels = LevelHandler.Instance.Handler;

        m_NextButton.onClick.AddListener(OnNextButton);
        m_PrevButton.onClick.AddListener(OnPrevButton);
        m_PlayButton.onClick.AddListener(OnPlayButton);
        FillData();
    }

    protected void DoAmimationSelected()
    {
        Sequence seq = DOTween.Sequence();
        // Grows the level object to 1.2 over 0.1 s and then back to 1 over 0.1 s, for a 0.2 s
        // pulse.
        seq.Append(m_LevelObject.DOScale(1.2f, 0.1f));
        seq.Append(m_LevelObject.DOScale(1f, 0.1f));
        seq.Play();
    }
    protected void OnNextButton()
    {
        m_Levels.Index++;

        var lv = m_Levels.DataSelected();
        m_PlayButton.gameObject.SetActive(lv.IsUnlocked);
        FillData();
    }
    protected void FillData()
    {
        var lv = m_Levels.DataSelected();
        m_PreviewImage.sprite = lv.Preview;
        if (lv.IsUnlocked)
        {
            m_BgLevel.sprite = m_BgUnlocked;
        }
        else
        {
            m_BgLevel.sprite = m_BgLocked;
        }
        // Index is zero-based, so Index 0 shows as "1".
        m_Level.text = (m_Levels.Index + 1).ToString();
        m_IconLockImage.gameObject.SetActive(!lv.IsUnlocked);
        // Play shows only for an unlocked level; a locked level shows the lock icon and the locked
        // background instead.
        m_PlayButton.gameObject.SetActive(lv.IsUnlocked);
        DoAmimationSelected();
    }
    protected void OnPrevButton()
    {
        m_Levels.Index--;

        var lv = m_Levels.DataSelected();
        m_PlayButton.gameObject.SetActive(lv.IsUnlocked);

        FillData();
    }
    protected void OnPlayButton()
    {
        // Goes through SceneLoader, which fades in the loading popup before the scene starts
        // loading.
        SceneLoader.Instance.LoadScene(SceneName.Main);
    }
    protected void OnDestroy()
    {
        m_NextButton.onClick.RemoveListener(OnNextButton);
        m_PrevButton.onClick.RemoveListener(OnPrevButton);
        m_PlayButton.onClick.RemoveListener(OnPlayButton);
    }
}
