/*
 * A multi-select local photo picker that is started for a result. The base activity calls the
 * overrides here. This class keeps the chosen file names in mListChecked and limits them to the
 * maximum passed in by Start, where zero or less means no limit. It keeps the save button's label
 * and enabled state in step with the count and returns the names to the caller. The adapter
 * queries mListChecked through a delegate each time it binds an item, so check marks and dimming
 * follow the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper;
using Helper.Mobile.Image;
using Helper.Mobile.ViewBind;
using AndroidUri = Android.Net.Uri;
using D = System.Diagnostics.Debug;

namespace Helper.Mobile.Android.App.Image
{
    /// <summary>
    /// 本地图片选择
    /// </summary>
    [Activity(Label = "选择照片", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.activity_local_image)]
    public class LocalImageActivity : LocalImageActivityBase<LocalImageActivity.Adapter, LocalImageActivity.ViewHolder>
    {
        /// <summary>
        /// The maximum count travels under "extra.value". The result comes back to the caller's
        /// OnActivityResult with requestCode.
        /// </summary>
        public static void Start(Activity activity, int maxSelectNum, int requestCode)
        {
            Intent intent = new Intent(activity, typeof(LocalImageActivity));
            intent.PutExtra("extra.value", maxSelectNum);
            activity.StartActivityForResult(intent, requestCode);
        }

        private Button mBtnActionSave;
        private int mMaxSelectNum;
        private List<string> mListChecked;
        protected override void OnImageActivityCreated(Bundle savedInstanceState)
        {
            base.OnImageActivityCreated(savedInstanceState);

            // A missing extra means a single photo. Any value of zero or less leaves the selection
            // unlimited, because every limit check below requires a positive maximum.
            mMaxSelectNum = Intent.GetIntExtra("extra.value", 1);
            // Capacity is preset only for a positive limit, because a negative capacity would make
            // the List constructor throw.
            mListChecked = mMaxSelectNum > 0 ? new List<string>(mMaxSelectNum) : new List<string>();

            // The save button may not exist yet. If so, UpdateSaveButtonState returns early and
            // runs again from OnCreateOptionsMenu.
            UpdateSaveButtonState();

        }

        protected override Adapter OnCreateAdapter(IList<LocalImageScanner.PhotoInfo> list)
        {
            // The delegate reads mListChecked at each bind rather than taking a copy, so later
            // changes appear the next time an item is bound.
            return new Adapter(this, list, fileName =>
            {
                return mListChecked.Contains(fileName);
            });
        }

        protected override void OnTakeCameraCompleted(string fileName)
        {
            // A camera shot replaces any earlier choice and finishes at once, returning that one
            // photo.
            mListChecked.Clear();
            mListChecked.Add(fileName);
            DoComplete();
        }

        protected override void OnImageItemClick(string fileName)
        {
            // Clicking a checked photo unchecks it, so removing never runs into the limit.
            if (mListChecked.Contains(fileName))
            {
                mListChecked.Remove(fileName);
                UpdateSaveButtonState();
                return;
            }

            // With a limit of 3 and 3 photos chosen, a fourth click only shows a message.
            // Unchecking one frees a slot.
            if (mMaxSelectNum > 0
                && mListChecked.Count >= mMaxSelectNum)
            {
                Toast.Show(this, String.Format("您最多能选 {0} 张照片", mMaxSelectNum));
                return;
            }


            mListChecked.Add(fileName);
            UpdateSaveButtonState();
        }

        protected override void OnAlbumChanged()
        {
            // Switching albums starts again with nothing selected.
            mListChecked.Clear();
            UpdateSaveButtonState();
        }

        private void DoComplete()
        {
            // With nothing chosen, no result is set, so the caller receives the default cancelled
            // result.
            if (mListChecked.Count > 0)
            {
                // The names go back as a string list under "extra.data", in the order they were
                // chosen.
                Intent returnIntent = new Intent();
                returnIntent.PutStringArrayListExtra("extra.data", mListChecked);
                SetResult(Result.Ok, returnIntent);
            }

            Finish();
        }

        private void UpdateSaveButtonState()
        {
            // Null until OnCreateOptionsMenu has found the button.
            if (mBtnActionSave == null)
                return;
            int selectCount = mListChecked.Count;
            // An empty selection disables the button. Otherwise the label shows the count, for
            // example "完成(2/5)" for 2 of 5, or "完成(2)" with no limit.
            if (selectCount == 0)
            {
                mBtnActionSave.Enabled = false;
                mBtnActionSave.Text = "完成";
            }
            else
            {
                mBtnActionSave.Enabled = true;

                if (mMaxSelectNum > 0)
                {
                    mBtnActionSave.Text = string.Format("完成({0}/{1})", selectCount, mMaxSelectNum);
                }
                else
                {
                    mBtnActionSave.Text = string.Format("完成({0})", selectCount);
                }
            }


        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            MenuInflater.Inflate(Resource.Menu.local_image, menu);

            // The save action uses a custom action view, and the button is looked up inside it. If
            // that view is not a Button, the field stays null and the label is never updated.
            mBtnActionSave = menu.FindItem(Resource.Id.action_save).ActionView.FindViewById(Resource.Id.text) as Button;
            if (mBtnActionSave != null)
            {
                mBtnActionSave.Click += (a, b) =>
                {
                    DoComplete();
                };
            }

            UpdateSaveButtonState();

            return base.OnCreateOptionsMenu(menu);
        }

        public class Adapter : LocalImageAdapter
        {
            private global::Android.Graphics.Color mColorFilter;
            private Func<string, bool> fImageChecked;
            public Adapter(Context context, IList<LocalImageScanner.PhotoInfo> datasource, Func<string, bool> fImageChecked)
                : base(context, datasource)
            {
                this.fImageChecked = fImageChecked;
                // The overlay colour for checked photos is parsed once per adapter, not on every
                // bind.
                mColorFilter = global::Android.Graphics.Color.ParseColor("#80000000");
            }

            protected override int ImageItemLayoutId
            {
                get { return Resource.Layout.folder_local_image_item; }
            }

            protected override ViewHolder OnCreateHolder(View itemView, int viewType)
            {
                return new ViewHolder(itemView);
            }

            protected override void OnItemViewCreated(ViewHolder holder)
            {
                base.OnItemViewCreated(holder);
            }

            protected override void OnImageItemBind(ViewHolder holder, LocalImageScanner.PhotoInfo data)
            {
                // Without a delegate, every photo shows as unchecked.
                bool isChecked = fImageChecked?.Invoke(data.FileName) ?? false;
                holder.CheckedView.Checked = isChecked;
                if (isChecked)
                {
                    holder.ImageView.SetColorFilter(mColorFilter);
                }
                else
                {
                    // The filter is cleared explicitly because a reused item view may still carry
                    // the overlay from a checked photo.
                    holder.ImageView.SetColorFilter(null);
                }
            }
        }

        public class ViewHolder : ImageViewHolder
        {
            /// <summary>
            /// Bound from the item layout through the View attribute. OnImageItemBind sets its
            /// Checked state.
            /// </summary>
            [View(Resource.Id.check)]
            public CheckedTextView CheckedView { get; private set; }

            public ViewHolder(View itemView) : base(itemView)
            { }
        }
    }
}
