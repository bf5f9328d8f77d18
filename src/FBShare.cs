/*
 * Shares content through the Facebook SDK and reports each outcome through the OnShareStatus event
 * and a popup message. Link and app shares use FB.ShareLink with fixed titles, descriptions and
 * preview images. The screenshot share captures the screen, encodes it as a JPEG and posts it to
 * the user's photos. Every path ends in one of two result handlers, and both apply the same
 * success and failure rules.
 */
using System;
using UnityEngine;
using Facebook.Unity;

public class FBShare {

    /// <summary>
    /// Receives true on success and false on a null, errored or cancelled result. Listeners are
    /// attached by FBManager.
    /// </summary>
    public Action<bool> OnShareStatus;
    private const string UrlLink = "https://developers.facebook.com/";
    private const string Title = "Dranemex Games";
    private const string Description = "Dranemex Games";
    private const string UrlPhoto = "http://icons.iconarchive.com/icons/designbolts/free-multimedia/1024/Photo-icon.png";
    private const string UriPhotos = "me/photos";
    private const string ScreenShootName = "ScreenShoot.jpg";
    private const string MessageSceenShoot = "Can you pass this level?";
    private const string UrlAndroidApp = "https://play.google.com/store/apps/details?id=";
    private const string TitleAndroidApp = "Challenge yourself with amazing this game";
    private const string DescriptionAndroidApp = "This is the first an example for share Android App";
    private const string UrlPhotoAndroidApp = "https://image.flaticon.com/teams/slug/freepik.jpg";
    private const string UrlIosApp = "itms-apps://itunes.apple.com/app/id";
    private const string TitleIosApp = "Challenge yourself with amazing this game";
    private const string DescriptionIosApp = "Challenge yourself with amazing this game";
    private const string UrlPhotoIosApp = "http://images.all-free-download.com/images/graphiclarge/harry_potter_icon_6825007.jpg";

	/// <summary>
	/// Shares the fixed developer link with its preview image; the outcome goes to OnShareResult.
	/// </summary>
	public void Share () {
        var urlLink = new Uri (UrlLink);
        var urlPhoto = new Uri (UrlPhoto);
        FB.ShareLink (urlLink, Title, Description, urlPhoto, OnShareResult);
    }

	public void ShareAppStore () {
        AndroidAppShare ();
    }

    /// <summary>
    /// Builds the store link by appending the running app's bundle identifier to the store prefix.
    /// </summary>
    private void AndroidAppShare () {
        var urlLink = new Uri (UrlAndroidApp + Application.identifier);
        var urlPhoto = new Uri (UrlPhotoAndroidApp);
        FB.ShareLink (urlLink, TitleAndroidApp, DescriptionAndroidApp, urlPhoto, OnShareResult);
    }

    /// <summary>
    /// Shares an app link using the iOS title, description and photo, through the same result
    /// handler.
    /// </summary>
    private void IosAppShare () {
        var urlLink = new Uri (UrlIosApp + "APP_STORE_ID");
        var urlPhoto = new Uri (UrlPhotoIosApp);
        FB.ShareLink (urlLink, TitleIosApp, DescriptionIosApp, urlPhoto, OnShareResult);
    }

    public void ScreenShotShare () {
        TakeScreenshot ();
    }

    private void TakeScreenshot () {
        int width = Screen.width;
        int height = Screen.height;
        // RGB24 without mipmaps, sized to the full screen, so ReadPixels copies the whole visible
        // frame starting at the corner (0,0).
        Texture2D texture = new Texture2D (width, height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply ();

        // Quality 65 on the 1 to 100 scale. The texture is destroyed right after encoding because
        // only the byte array is uploaded.
        byte[] screenshot = texture.EncodeToJPG (65);
        UnityEngine.Object.Destroy (texture);
        WWWForm wwwForm = new WWWForm ();

        wwwForm.AddBinaryData ("image", screenshot, ScreenShootName);
        // The photo's message field is set to the same store link used by AndroidAppShare.
        wwwForm.AddField ("message", UrlAndroidApp + Application.identifier);

        FB.API (UriPhotos,
            HttpMethod.POST,
            OnScreenShotShareResult,
            wwwForm);
    }

    /// <summary>
    /// Treats an error text or a cancelled flag as failure. Any failure shows the retry text,
    /// reports false and returns before the success path runs.
    /// </summary>
    private void OnScreenShotShareResult (IGraphResult result) {
        bool isNull = result == null;
        bool isError = !string.IsNullOrEmpty (result.Error);
        Debug.Log ("OnShareResult isError: " + isError);
        Debug.Log ("OnShareResult error: " + result.Error);
        Debug.Log ("OnShareResult Cancelled: " + result.Cancelled);
        if (isNull || isError || result.Cancelled) {
            PopUpCommon.Instance.Notify.ShowText ("Failed. Please try again", 3);
            if (OnShareStatus != null)
            {
                OnShareStatus (false);
            }
            return;
        }

        PopUpCommon.Instance.Notify.ShowText ("Successfully", 3);
        if (OnShareStatus != null)
        {
            OnShareStatus (true);
        }
    }

    /// <summary>
    /// Applies the same rules as the screenshot handler, but for the result type returned by
    /// FB.ShareLink.
    /// </summary>
    private void OnShareResult (IShareResult result) {
        bool isNull = result == null;
        bool isError = !string.IsNullOrEmpty (result.Error);
        Debug.Log ("OnShareResult isError: " + isError);
        Debug.Log ("OnShareResult error: " + result.Error);
        Debug.Log ("OnShareResult Cancelled: " + result.Cancelled);
        if (isNull || isError || result.Cancelled) {
            PopUpCommon.Instance.Notify.ShowText ("Failed. Please try again", 3);
            if (OnShareStatus != null)
            {
                OnShareStatus (false);
            }
            return;
        }

        PopUpCommon.Instance.Notify.ShowText ("Successfully", 3);
        if (OnShareStatus != null)
        {
            OnShareStatus (true);
        }
    }
}
