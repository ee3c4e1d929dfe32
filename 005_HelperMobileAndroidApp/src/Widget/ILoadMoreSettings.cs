/*
 * Declares two read-write members: an Android view visibility state and a HasMore flag.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Helper.Mobile.Android.App.Widget
{
    interface ILoadMoreSettings
    {
        ViewStates Visibility { get; set; }
        bool HasMore { get; set; }
    }
}
