/*
 * Loads the app's public score list and the avatar of each scoring user, then passes the completed
 * profiles to OnDataHandler. Loader sends the request only for a logged-in user. The result
 * handler starts one picture request per score entry, and each picture callback adds a profile to
 * m_Users. When the list holds as many profiles as there were entries, the handler is raised; the
 * User property exposes the same list.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using System.Collections.Generic;

public class PublicLeaderboard {

    private const string UriAppScore = "app/scores";
    private const string UriUserAvatar = "/picture?type=square&height=128&width=128";
    /// <summary>
    /// The same list is returned by User and passed to OnDataHandler, so later loads clear and
    /// refill what callers are holding.
    /// </summary>
    private List<UserProfile> m_Users = new List<UserProfile>();
    public Action<List<UserProfile>> OnDataHandler;

    public List<UserProfile> User { get { return m_Users; } }

    public PublicLeaderboard () 
    {       
    }

    public void Loader () {
        if (!FB.IsLoggedIn) return;

        FB.API (UriAppScore,
            HttpMethod.GET,
            OnDataLoaderResult);
    }

    /// <summary>
    /// A null or errored result leaves the list as it was and raises nothing.
    /// </summary>
    private void OnDataLoaderResult (IGraphResult result) {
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
                        // Each loop pass creates a new struct that the picture callback captures.
                        // The value added to the list includes the Avatar assigned in that
                        // callback.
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
                                // For example, with four entries the handler fires on the fourth
                                // picture response, whichever user that response belongs to.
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
                // With no entries no picture is requested, so the handler is raised immediately
                // with the empty list.
                if (length == 0 && OnDataHandler != null)
                {
                    OnDataHandler(m_Users);
                }
            }
        }
    }

    /// <summary>
    /// Uses a fixed 128 by 128 region at the origin with a centred pivot and 100 pixels per unit.
    /// </summary>
    private Sprite ConvertToSprite (Texture2D texture, int width, int height) {
        var rect = new Rect (0, 0, 128, 128);
        var pivot = new Vector2 ( 0.5f, 0.5f);
        int pixelPerUnit = 100;
        return Sprite.Create (texture, rect, pivot, pixelPerUnit);
    }
}
