// Stands in for Xamarin.Android's Android.Content.ClipData (a clip of plain text).
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/ClipData", DoNotGenerateAcw = true)]
    public class ClipData : Java.Lang.Object
    {
        internal string Text;

        public static ClipData NewPlainText(string label, string text) => new ClipData { Text = text };
    }
}
