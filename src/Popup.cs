/*
 * Base popup. The Image on this object is a dimming background and the first child is the content
 * root; Show and Hide toggle both together. IsHided guards each call, so a second Show or Hide in
 * a row does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class Popup : MonoBehaviour
{
    protected Image m_BgPopup;
    [SerializeField]
    protected Color m_BgFadeColor = new Color(0, 0, 0, 0.8f);

    public bool IsHided { get; set; }

    protected Transform m_Root;

    public virtual void Awake()
    {
        m_BgPopup = GetComponent<Image>();
        m_BgPopup.enabled = false;
        m_BgPopup.color = m_BgFadeColor;
        if(m_Root == null)
        {
            m_Root = transform.GetChild(0);
            m_Root.gameObject.SetActive(false);
            IsHided = true;

        }
    }
    public virtual void Show()
    {
        if (!IsHided) return;
        IsHided = false;
        m_BgPopup.enabled = true;
        m_Root.gameObject.SetActive(true);
    }
    public virtual void Hide()
    {
        if (IsHided) return;
        IsHided = true;
        m_BgPopup.enabled = false;
        m_Root.gameObject.SetActive(false);


    }
    public virtual void OnDestroy()
    {

    }
    /// <summary>
    /// Unity calls this in the editor when the component is added or reset. It leaves the
    /// background disabled and clear, while Awake later applies m_BgFadeColor.
    /// </summary>
    public virtual void Reset()
    {
        Debug.Log("Reset");
        if(m_BgPopup == null)
        {
            m_BgPopup = GetComponent<Image>();
        }
        if (m_BgPopup != null)
        {
            m_BgPopup.enabled = false;
            m_BgPopup.color = Color.clear;
        }
    }
}
