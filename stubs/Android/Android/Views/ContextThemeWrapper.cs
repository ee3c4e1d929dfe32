// Stands in for Android.Views.ContextThemeWrapper: a context with its own theme (an activity's, from its [Activity(Theme)]).
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        Resources.Theme theme;

        public ContextThemeWrapper() { }

        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The style name of this context's theme; null for the application's.</summary>
        internal string ThemeStyle { get; set; }

        public override Resources.Theme Theme => ThemeStyle == null ? base.Theme : theme ?? (theme = Resources.NewTheme(ThemeStyle));
    }
}
