/*
 * Starts OneSignal push notifications when the object starts, with the automatic permission prompt
 * and in-app launch URLs turned on. Opening a notification that carries a launch URL opens that
 * URL through Unity; one with an empty or missing URL does nothing.
 */
using UnityEngine;
using OneSignalPush.MiniJSON;
using System.Collections.Generic;

public class Notification : MonoBehaviour
{
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null)
                                .HandleNotificationOpened(HandleNotificationOpened)
                                .Settings(new Dictionary<string, bool>()
                                {
                                        {"kOSSettingsAutoPrompt", true},
                                        {"kOSSettingsInAppLaunchURL", true}
                                })
                                .EndInit();
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        string Url = result.notification.payload.launchURL;

        if (!string.IsNullOrEmpty(Url))
            Application.OpenURL(Url);
    }
}
