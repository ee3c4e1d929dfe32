// Stands in for Android.Views.KeyEvent, KeyEventActions and Keycode: a key the device presses (Back, Enter, ...).
using Android.Runtime;

namespace Android.Views
{
    public enum KeyEventActions { Down, Up }

    public enum Keycode { Unknown, Home, Back, Call, Enter, Del, Menu, Search }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }
}
