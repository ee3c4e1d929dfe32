// Stands in for Android.Views.KeyEvent, KeyEventActions and Keycode: a key the device presses (Back).
using Android.Runtime;

namespace Android.Views
{
    public enum KeyEventActions { Down, Up }

    public enum Keycode { Back }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }
}
