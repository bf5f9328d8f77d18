using System;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Sends an app request to friends and reports through OnInviteStatus whether it was sent.
/// </summary>
public class FBInvite {

    public Action<bool> OnInviteStatus;
    private const string Message = "Come and climb with me!";
    private const string Title = "Invite friends";

    public void AppInvite () {
        FB.AppRequest (Message, null, null, null, null, "", Title, OnAppRequestResult);
    }

    /// <summary>
    /// An error, a cancel or a null result counts as not sent.
    /// </summary>
    private void OnAppRequestResult (IAppRequestResult result) {
        bool isSent = result != null && string.IsNullOrEmpty (result.Error) && !result.Cancelled;
        Debug.Log ("OnAppRequestResult isSent: " + isSent);
        if (OnInviteStatus != null)
        {
            OnInviteStatus (isSent);
        }
    }
}
