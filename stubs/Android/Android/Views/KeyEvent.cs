// Stands in for Android.Views.KeyEvent, KeyEventActions and Keycode: a key the device presses (Back, Enter, ...).
using Android.Runtime;

namespace Android.Views
{
    public enum KeyEventActions { Down = 0, Up = 1 }

    public enum Keycode { Unknown = 0, Home = 3, Back = 4, Call = 5, Enter = 66, Del = 67, Menu = 82, Search = 84 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }
}
