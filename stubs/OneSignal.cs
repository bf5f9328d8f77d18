// Stand-in for OneSignal, a push service: plain, it lets the game's code run. Init registers the
// opened-notification handler; the host delivers an opened notification with Open.
using System.Collections.Generic;

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    internal static NotificationOpened s_Opened;

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null) { return new UnityBuilder(); }

    /// <summary>The host's part: the user opens a notification that carries this launch URL.</summary>
    public static void Open(string launchURL)
    {
        s_Opened?.Invoke(new OSNotificationOpenedResult
        {
            notification = new OSNotification { payload = new OSNotificationPayload { launchURL = launchURL } }
        });
    }

    public class UnityBuilder
    {
        NotificationOpened m_Opened;
        public UnityBuilder HandleNotificationOpened(NotificationOpened handler) { m_Opened = handler; return this; }
        public UnityBuilder Settings(Dictionary<string, bool> settings) { return this; }
        public void EndInit() { s_Opened = m_Opened; }
    }
}

public class OSNotificationOpenedResult
{
    public OSNotification notification;
}

public class OSNotification
{
    public OSNotificationPayload payload;
}

public class OSNotificationPayload
{
    public string launchURL;
}

namespace OneSignalPush.MiniJSON
{
    /// <summary>The scripts import this namespace and call nothing in it.</summary>
    public static class Json { }
}
