/*
 * Gives one scene-wide entry point for Facebook features by owning the login, share, invite and
 * score helpers and passing calls through to them. Awake initializes the SDK and subscribes to
 * login status. Each share or invite request made while IsNotLogin holds is stored in
 * m_PointerAcion and a login is started. When login reports true, the stored request is run again;
 * it then passes the check, clears the stored action and does its work.
 */
using System;
using UnityEngine;
using Facebook.Unity;

namespace Facebook
{
    public class FBManager : Singleton<FBManager>
    {
        /// <summary>
        /// Holds at most one pending action, so a later request made before login finishes replaces
        /// the earlier one.
        /// </summary>
        protected Action m_PointerAcion;
        private FBLogin m_Login = new FBLogin ();
        private FBShare m_Share = new FBShare ();
        private FBInvite m_Invite = new FBInvite ();
        private FBScores m_Scores = new FBScores ();

        public FBManager() { }

        public void ShareListener(Action<bool> listener)
        {
            m_Share.OnShareStatus += listener;
        }

        public void RemoveShareListener(Action<bool> listener)
        {
            m_Share.OnShareStatus -= listener;
        }

        public void LoginListener (Action<bool> listener)
        {
            m_Login.OnLoginStatus += listener;
        }
        public void RemoveLoginListener (Action<bool> listener)
        {
            m_Login.OnLoginStatus -= listener;
        }

        public void GetUserListener(Action<UserProfile> listener)
        {
            m_Login.OnGetUserInfor += listener;
        }

        public void InviteListener(Action<bool> listener)
        {
            m_Invite.OnInviteStatus += listener;
        }

        public void RemoveInviteListener(Action<bool> listener)
        {
            m_Invite.OnInviteStatus -= listener;
        }

        public override void Awake()
        {
            Debug.Log("Awake FBMAnager");
            base.Awake ();
            Initialize ();
            // Subscribing here lets a successful login resume the action that was stored before
            // the login.
            m_Login.OnLoginStatus += OnLoginStatus;

        } 

        /// <summary>
        /// A false status leaves m_PointerAcion in place, so the pending action runs after a later
        /// successful login.
        /// </summary>
        private void OnLoginStatus (bool result)
        {
            if (result)
            {
                if (m_PointerAcion != null)
                {
                    m_PointerAcion();                  
                }
            }
        }

        private void Initialize () {
            if (!FB.IsInitialized) {
                FB.Init (OnInitialized);
            } else {
                OnInitialized ();
            }
        }

        private void OnInitialized () {
            FB.ActivateApp ();
        }

        /// <summary>
        /// True only when the SDK is neither logged in nor initialized; once FB.Init completes this
        /// is false even with no user logged in.
        /// </summary>
        private bool IsNotLogin
        {
            get { return !FB.IsLoggedIn && !FB.IsInitialized; }
        }

        public void Login ()
        {
            m_Login.Login ();            
        }

        public void LogOut () {
            m_Login.LogOut ();
        }

        public void ShareLink () {
            if (IsNotLogin)
            {
                m_PointerAcion = ShareLink;
                Login();
                return;
            }
            m_PointerAcion = null;
            m_Share.Share ();
        }

        public void ShareApp () {
            if (IsNotLogin)
            {
                m_PointerAcion = ShareApp;
                Login();
                return;
            }
            m_PointerAcion = null;
            m_Share.ShareAppStore ();
        }

        public void ShareSceenShot () {
            if (IsNotLogin)
            {
                m_PointerAcion = ShareSceenShot;
                Login();
                return;
            }
            m_PointerAcion = null;
            m_Share.ScreenShotShare ();
        }

        /// <summary>
        /// Posts straight away, without the login check and deferral used by the share and invite
        /// methods.
        /// </summary>
        public void PostScore (int score = 0) {
            m_Scores.PushScore (score);
        }

        public void Invite () {
            if (IsNotLogin)
            {
                m_PointerAcion = Invite;
                Login();
                return;
            }
            m_PointerAcion = null;
            m_Invite.AppInvite ();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Unsubscribes from the login helper so that it no longer calls back into this
            // destroyed manager.
            if (m_Login.OnLoginStatus != null)
            {
                m_Login.OnLoginStatus -= OnLoginStatus;
            }
        }
    }
}
