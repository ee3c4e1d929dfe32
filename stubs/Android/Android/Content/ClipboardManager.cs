// Stands in for Xamarin.Android's Android.Content.ClipboardManager: the device's clipboard (one clip for the whole device).
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/ClipboardManager", DoNotGenerateAcw = true)]
    public class ClipboardManager : Java.Lang.Object
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();

        public ClipData PrimaryClip { get; set; }

        public string Text
        {
            get => PrimaryClip?.Text;
            set => PrimaryClip = ClipData.NewPlainText(null, value);
        }
    }
}
