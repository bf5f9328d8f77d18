using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Signs in with read permissions and reports the outcome through OnLoginStatus; after a sign-in
/// the user's id and name go to OnGetUserInfor.
/// </summary>
public class FBLogin {

    public Action<bool> OnLoginStatus;
    public Action<UserProfile> OnGetUserInfor;
    private const string UriUserFields = "/me?fields=id,name";
    private readonly List<string> m_Permissions = new List<string> () { "public_profile", "user_friends" };

    public void Login () {
        FB.LogInWithReadPermissions (m_Permissions, OnLoginResult);
    }

    public void LogOut () {
        FB.LogOut ();
    }

    /// <summary>
    /// An error, a cancel or a null result counts as a failed login.
    /// </summary>
    private void OnLoginResult (ILoginResult result) {
        bool isLogin = result != null && string.IsNullOrEmpty (result.Error) && !result.Cancelled;
        Debug.Log ("OnLoginResult isLogin: " + isLogin);
        if (OnLoginStatus != null)
        {
            OnLoginStatus (isLogin);
        }
        if (isLogin) {
            FB.API (UriUserFields, HttpMethod.GET, OnUserInforResult);
        }
    }

    private void OnUserInforResult (IGraphResult result) {
        if (result == null || !string.IsNullOrEmpty (result.Error)) {
            Debug.Log ("Get user info error: " + (result == null ? "null" : result.Error));
            return;
        }
        UserProfile userProfile = new UserProfile ();
        userProfile.UserId = result.ResultDictionary ["id"].ToString ();
        userProfile.Name = result.ResultDictionary ["name"].ToString ();
        if (OnGetUserInfor != null)
        {
            OnGetUserInfor (userProfile);
        }
    }
}
