// Stands in for Android.Content.IDialogInterface and IDialogInterfaceOnKeyListener: a dialog, and who gets its keys first.
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnKeyListener : IJavaObject
    {
        bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e);
    }
}
