// Stand-in for the phone's native dialog and share sheet: it shows (logs) the message and its
// buttons; the host answers OK or Cancel, and the answer goes to the listeners of answered.
using System;
using UnityEngine;

namespace NativeUI
{
    public static class NativeDialog
    {
        /// <summary>The dialog on screen, null when none is.</summary>
        public static string message;
        public static string[] buttons = new string[0];
        public static event Action<bool> answered;

        public static void Show(string text, params string[] buttonNames)
        {
            message = text;
            buttons = buttonNames;
            Debug.Log("Phone dialog: " + text + " [" + string.Join("/", buttonNames) + "]");
        }

        /// <summary>The host's tap on OK or Cancel; a dialog without buttons takes none.</summary>
        public static void Answer(bool ok)
        {
            if (message == null || buttons.Length == 0) return;
            message = null;
            answered?.Invoke(ok);
        }

        public static void Share(string text) { Debug.Log("Phone share sheet: " + text); }
    }
}
