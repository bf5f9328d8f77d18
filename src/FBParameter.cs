/*
 * Stores the Facebook settings as a ScriptableObject asset: login options, Graph request paths,
 * and the text and links used for sharing a link or the app. The serialized fields are edited in
 * the Inspector, and the matching properties expose them read-only, so code can read the values
 * but never change them. The defaults below are what a newly created asset starts with.
 */
using System.Collections.Generic;
using UnityEngine;

public class FBParameter : ScriptableObject {

	[SerializeField] private bool m_AutoLogin;
	/// <summary>
	/// The permissions requested at login, exposed through Permission.
	/// </summary>
	[SerializeField] private List<string> m_PermissionLogin;
	[SerializeField] private string m_UriFriends = "me/friends";
	[SerializeField] private string m_UriPhotos = "me/photos";
	[SerializeField] private string m_UriScores = "me/scores";
	/// <summary>
	/// The name of the score field, exposed as UriScoreField.
	/// </summary>
	[SerializeField] private string m_ScoreField = "score";
	[SerializeField] private string m_UriAppRequest = "/me/apprequests";
	[SerializeField] private string m_UriUserFields = "/me?fields=name";
	/// <summary>
	/// A path suffix that is appended after a user id to request that user's 128 pixel square
	/// picture.
	/// </summary>
	[SerializeField] private string m_UriUserAvatar = "/picture?type=square&height=128&width=128";
	/// <summary>
	/// The Header attributes only group the fields that follow in the Inspector and do not change
	/// their values.
	/// </summary>
	[Header ("Share Link")]
	[SerializeField] private string m_UrlLinkShare = "https://imageshack.com/a/img924/6830/c8awLw.png" ;
	[SerializeField] private string m_TitleShare = "Our Game";
	[SerializeField] private string m_DescriptionShare = "Brilliant Game";
	[SerializeField] private string m_UrlPhotoShare = "https://imageshack.com/a/img924/6830/c8awLw.png";
	[Header ("Share App")]
	[SerializeField] private string m_UrlIosAppShare = "https://imageshack.com/a/img924/6830/c8awLw.png";
	[SerializeField] private string m_UrlAndroidAppShare = "Our Game";
	[SerializeField] private string m_DescriptionAppShare = "Brilliant Game";
	[SerializeField] private string m_UrlPhotoAppShare = "https://imageshack.com/a/img924/6830/c8awLw.png";

	public List<string> Permission { get { return m_PermissionLogin; } }
	public string UriFriends { get {return m_UriFriends; } }
	public string UriPhotos { get { return m_UriPhotos; } }
	public string UriScores { get { return m_UriScores; } }
	public string UriScoreField { get { return m_ScoreField; } }
	public string UriAppRequest { get { return m_UriAppRequest; } }
	public string UriUserFields { get { return m_UriUserFields; } }
	public string UrlLinkShare { get { return m_UrlLinkShare; } }
	public string TitleShare { get { return m_TitleShare; } }
	public string DescriptionShare { get { return m_DescriptionShare; } }
	public string UrlPhotoShare { get { return m_UrlPhotoShare; } }
	public string UrlIosAppShare { get { return m_UrlIosAppShare; } }
	public string UrlAndroidAppShare { get { return m_UrlAndroidAppShare; } }
	public string DescriptionAppShare { get { return m_DescriptionAppShare; } }
	public string UrlPhotoAppShare { get { return m_UrlPhotoAppShare; } }
	public string UriUserAvatar { get { return m_UriUserAvatar; } }
	public bool AutoLogin { get { return m_AutoLogin; } }
}
