/*
 * Single-choice variant of the local photo picker. Start opens it for a result with no extras, and
 * tapping a photo or finishing a camera shot closes it at once. The chosen file name returns as a
 * string under "extra.value", and a null or blank name closes it without a result. Its adapter and
 * holder only supply the single-choice item layout.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Image;
using AndroidUri = Android.Net.Uri;

namespace Helper.Mobile.Android.App.Image
{
    /// <summary>
    /// 本地图片选择,单选模式
    /// </summary>
    [Activity(Label = "选择照片", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.activity_local_image)]
    public class LocalImageSingleActivity : LocalImageActivityBase<LocalImageSingleActivity.Adapter, LocalImageSingleActivity.ViewHolder>
    {
        public static void Start(Activity activity, int requestCode)
        {
            Intent intent = new Intent(activity, typeof(LocalImageSingleActivity));
            activity.StartActivityForResult(intent, requestCode);
        }

        protected override Adapter OnCreateAdapter(IList<LocalImageScanner.PhotoInfo> list)
        {
            return new Adapter(this, list);
        }

        protected override void OnImageItemClick(string fileName)
        {
            // No selection state is kept; the first tap decides.
            DoComplete(fileName);
        }

        protected override void OnTakeCameraCompleted(string fileName)
        {
            DoComplete(fileName);
        }

        private void DoComplete(string fileName)
        {
            // Without a usable name, no result is set, so the caller sees the default cancelled
            // result.
            if (!DataValidator.IsNullOrBlank(fileName))
            {
                Intent returnIntent = new Intent();
                returnIntent.PutExtra("extra.value", fileName);
                SetResult(Result.Ok, returnIntent);
            }
            Finish();
        }

        public class Adapter : LocalImageAdapter
        {
            public Adapter(Context context, IList<LocalImageScanner.PhotoInfo> datasource)
                : base(context, datasource)
            {
            }

            protected override int ImageItemLayoutId
            {
                // The single-choice item layout; the holder below binds no check view.
                get { return Resource.Layout.folder_local_image_item_single; }
            }

            protected override ViewHolder OnCreateHolder(View itemView, int viewType)
            {
                return new ViewHolder(itemView);
            }
        }

        public class ViewHolder : ImageViewHolder
        {
            public ViewHolder(View itemView)
                : base(itemView)
            { }
        }
    }
}
