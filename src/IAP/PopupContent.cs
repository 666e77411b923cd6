/*
 * Holds the title, message and button labels for a purchase popup. GetPopupMessage fills the
 * message's placeholder with one argument: "Buy {0}?" with "Coins" gives "Buy Coins?". A
 * placeholder above {0} throws a FormatException.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace IAP
{
    [Serializable]
    public class PopupContent
    {
        public string title;
        public string message;
        public string[] buttons;

        public PopupContent(string title, string message, string[] buttons)
        {
            this.title = title;
            this.message = message;
            this.buttons = buttons;
        }

        /// <summary>
        /// Starts with empty text and no button array.
        /// </summary>
        public PopupContent() : this(string.Empty, string.Empty, null)
        {
        }

        public string GetPopupMessage(string param)
        {
            return string.Format(message, param);
        }

    }
}
