/*
 * Wraps an Android activity result (request code, result code and returned intent) as event
 * arguments; the two codes are fixed at construction and only Intent stays settable.
 */
namespace Helper.Mobile.Ant
{
    using Android.App;
    using Android.Content;
    using System;

    public class ActivityResultArgs : EventArgs
    {
        public int RequestCode { get; private set; }

        public Result ResultCode { get; private set; }

        public Intent Intent { get; set; }

        public ActivityResultArgs(int requestCode, Result resultCode, Intent intent)
        {
            this.RequestCode = requestCode;
            this.ResultCode = resultCode;
            this.Intent = intent;
        }
    }
}
