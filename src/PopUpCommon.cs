/*
 * Shared singleton that holds the loading, notification, countdown and rate-us popups set in the
 * editor. It hands them out through read-only properties, so scene loading and hub code reach one
 * instance of each.
 */
using UnityEngine;

public class PopUpCommon : Singleton<PopUpCommon>
{
    [SerializeField]
    private PopupLoading m_Loading;

    public PopupLoading Loading
    {
        get
        {
            return m_Loading;
        }
    }
    [SerializeField]
    private PopupNotification m_Notify;

    public PopupNotification Notify
    {
        get
        {
            return m_Notify;
        }
    }
    [SerializeField]
    private PopupCount m_Counter;

    public PopupCount Counter
    {
        get
        {
            return m_Counter;
        }
    }
    [SerializeField]
    private PopupRateUs m_RateUs;

    public PopupRateUs RateUs
    {
        get
        {
            return m_RateUs;
        }
    }
}
