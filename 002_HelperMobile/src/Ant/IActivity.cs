/*
 * An activity that starts screens for a result and reports each result through an event.
 */
namespace Helper.Mobile.Ant
{
    using Android.Content;
    using System;

    /// <summary>
    /// 可以启动界面并接收返回结果的Activity
    /// </summary>
    public interface IActivity
    {
        event EventHandler<ActivityResultArgs> ActivityResult;

        void StartActivityForResult(Intent intent, int requestCode);
    }
}
