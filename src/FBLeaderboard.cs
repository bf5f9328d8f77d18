/*
 * Loads the app's score list from the Graph API, then fetches each scoring user's square avatar
 * and passes the finished profile list to OnDataHandler. Loader sends the request only for a
 * logged-in user, and OnDataLoaderResult starts one picture request per entry. Each picture
 * callback appends to the shared m_Users list until its count matches the number of entries.
 * FriendLeaderboard declares no members.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using System.Collections.Generic;

public abstract class FBLeaderboard {

    private const string UriAppScore = "app/scores";
    protected const string UriUserAvatar = "/picture?type=square&height=128&width=128";
    /// <summary>
    /// Filled from inside the avatar callbacks, so its order follows the order the pictures arrive,
    /// not the order of the score entries.
    /// </summary>
    private List<UserProfile> m_Users = new List<UserProfile>();
    public Action<List<UserProfile>> OnDataHandler;

    protected FBLeaderboard () 
    {       
    }

    public virtual void Loader () {
        if (!FB.IsLoggedIn) return;

        FB.API (UriAppScore,
            HttpMethod.GET,
            OnDataLoaderResult);
    }

    /// <summary>
    /// If the result is null or carries an error, nothing is parsed and OnDataHandler is not
    /// raised.
    /// </summary>
    protected virtual void OnDataLoaderResult (IGraphResult result) {
        if (result != null && string.IsNullOrEmpty (result.Error)) {
            List<object> scores = result.ResultDictionary ["data"] as List<object>;
            
            if (scores != null) {
                m_Users.Clear();
                var length = scores.Count;
                m_Users.Clear();
                for (int i = 0; i < length; i ++)
                {
                    var entry = scores [i] as Dictionary<string, object>;
                    if (entry != null)
                    {
                        // UserProfile is a struct, so each pass of the loop captures its own copy;
                        // the copy added in the callback carries the Avatar set just before it.
                        UserProfile userProfile = new UserProfile();
                        var user = entry["user"] as Dictionary<string, object>;
                        userProfile.Score = entry["score"].ToString();              
                        userProfile.UserId = user["id"].ToString();
                        userProfile.Name = user["name"].ToString();
                        FB.API (userProfile.UserId + UriUserAvatar,
                            HttpMethod.GET,
                            (resultTexture) =>
                            {                                
                                var sprite = resultTexture.Texture == null ? null : ConvertToSprite(resultTexture.Texture, 128 ,128 );
                                userProfile.Avatar = sprite;
                                Debug.Log(i);
                                m_Users.Add(userProfile);
                                // The handler fires when the count reaches the entry count: with
                                // three entries, the third avatar callback sees Count 3 and raises
                                // the list.
                                if (m_Users.Count == length)
                                {
                                    if(OnDataHandler != null)
                                    {
                                        OnDataHandler(m_Users);
                                    }
                                }
                            });
                    }
                }
                // An empty data list starts no avatar requests, so the handler is raised here with
                // the cleared list.
                if (length == 0 && OnDataHandler != null)
                {
                    OnDataHandler(m_Users);
                }
            }
        }
    }

    /// <summary>
    /// Cuts a 128 by 128 region from the texture origin, with a centred pivot and 100 pixels per
    /// unit, so the sprite is 1.28 world units wide.
    /// </summary>
    private Sprite ConvertToSprite (Texture2D texture, int width, int height) {
        var rect = new Rect (0, 0, 128, 128);
        var pivot = new Vector2 ( 0.5f, 0.5f);
        int pixelPerUnit = 100;
        return Sprite.Create (texture, rect, pivot, pixelPerUnit);
    }
}

public class FriendLeaderboard {

}
