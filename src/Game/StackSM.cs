using System.Collections;
using System.Collections.Generic;
using System.Collection.Generic;
using UnityEngine;
namespace Game
{
    /// <summary>
    /// Keeps one static stack of open popups that is shared by every scene until OnReset clears it.
    /// </summary>
    public class StackSM
    {
        public static Popup CurrState { get; private set; }
        protected static Stack<Popup> m_PopupStack = new Stack<Popup>();

        public static void Show<T>(T popup, bool hidePrevPopup = true) where T : Popup
        {
            // This is checked before the push so a popup that is already on the stack is not added
            // a second time.
            bool isAdded = !m_PopupStack.Contains(popup);
            popup.Show();
            // Hide pops the current top, so the previous popup closes before the new one becomes
            // current; a popup that is already the top stays.
            if (hidePrevPopup && (m_PopupStack.IsEmpty() || m_PopupStack.Peek() != popup))
                Hide();

            CurrState = popup;
            if (isAdded)
                m_PopupStack.Push(CurrState);
        }

        public static void Hide()
        {
            // CurrState becomes the popup under the hidden one, or null when none is left.
            CurrState = null;
            if (m_PopupStack.Count > 0)
            {
                m_PopupStack.Pop().Hide();
                if (!m_PopupStack.IsEmpty())
                    CurrState = m_PopupStack.Peek();
            }
        }
        public static void OnReset()
        {
            if(m_PopupStack != null)
            {
                m_PopupStack.Clear();
            }
        }

    }
}
