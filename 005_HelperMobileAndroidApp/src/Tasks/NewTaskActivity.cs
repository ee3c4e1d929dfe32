/*
 * Collects a help request from the user and posts it to the server, closing the screen on success.
 * The request holds a title, a description, a location, an expiry, a preferred gender and age
 * range, and up to nine images. mImages holds the chosen image paths plus, while fewer than
 * __MAX_IMAGE_NUM are chosen, one trailing null that the ImageAdapter draws as an "add" cell;
 * mCurrentImageNum counts the real paths. Image and location picks come back through
 * OnActivityResult, keyed by the two request codes. Expiry, gender and age are picked in
 * CheckDialogs that are created on first tap and reused. SaveTask checks the form fields in order
 * and stops with a toast at the first one that fails.
 */
using System;
using System.Linq;
using System.Collections.Generic;


using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

using Helper.Mobile.ViewBind;
using Helper.Mobile.Tasks;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Image;
using Helper.Mobile.Image;
using Helper.Mobile.Location;

namespace Helper.Mobile.Android.App.Tasks
{
    /// <summary>
    /// This is a portrait-only, single-task screen; the soft keyboard starts hidden and the window
    /// resizes around it so the form stays reachable.
    /// </summary>
    [Activity(Label = "呼叫服务", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    [ContentView(Resource.Layout.task_new)]
    public class NewTaskActivity : BaseActivity
    {
        #region 常量
        /// <summary>
        /// 图片最大数
        /// </summary>
        const int __MAX_IMAGE_NUM = 9;
        /// <summary>
        /// 请求码 - 图片
        /// </summary>
        const int __REQUEST_IMAGE = 1;
        /// <summary>
        /// 请求码 - 位置
        /// </summary>
        const int __REQUEST_LOCATION = 2;
        #endregion

        #region 控件
        /// <summary>
        /// 详细信息
        /// </summary>
        [ViewAttribute(Resource.Id.etContent)]
        EditText mEtContent;
        /// <summary>
        /// 标题
        /// </summary>
        [ViewAttribute(Resource.Id.etTitle)]
        EditText mEtTitle;
        /// <summary>
        /// 图片列表
        /// </summary>
        [ViewAttribute(Resource.Id.rvHelpers)]
        RecyclerView mRecyclerView;
        /// <summary>
        /// 地址
        /// </summary>
        [ViewAttribute(Resource.Id.tvAddress)]
        ItemBar mIbAddress;
        /// <summary>
        /// 截至时长
        /// </summary>
        [ViewAttribute(Resource.Id.ibExpires)]
        ItemBar mIbExpires;
        /// <summary>
        /// 指定性别
        /// </summary>
        [ViewAttribute(Resource.Id.ibGender)]
        ItemBar mIbGender;
        /// <summary>
        /// 指定年龄
        /// </summary>
        [ViewAttribute(Resource.Id.ibAge)]
        ItemBar mIbAge;
        /// <summary>
        /// 提交按钮
        /// </summary>
        [ViewAttribute(Resource.Id.btnSubmit)]
        Button mBtnSubmit;
        #endregion

        #region 变量
        /// <summary>
        /// 图片路径
        /// </summary>
        List<string> mImages;
        /// <summary>
        /// 图片数
        /// </summary>
        int mCurrentImageNum = 0;
        /// <summary>
        /// 图片适配器
        /// </summary>
        ImageAdapter mAdapter;
        /// <summary>
        /// 默认值
        /// </summary>
        int mExpires = 1440;
        /// <summary>
        /// 截止时长集合
        /// </summary>
        IList<TaskExpiresInfo> mListExpires;
        /// <summary>
        /// 年龄集合
        /// </summary>
        IList<TaskAgeRangeInfo> mListAgeRanges;
        /// <summary>
        /// 选中的年龄
        /// </summary>
        int mAgeId = 0;
        /// <summary>
        /// Bounds of the chosen age range, sent as AgeMin and AgeMax; InitTaskAgeRange seeds them
        /// from the first entry and the age dialog overwrites them.
        /// </summary>
        int mAgeMin = 0;
        int mAgeMax = 0;
        /// <summary>
        /// 性别
        /// </summary>
        Genders mGender;

        /// <summary>
        /// Each is created on the first tap of its item bar and reused afterwards, so it keeps its
        /// items and handler; OnDestroy dismisses any that are still showing.
        /// </summary>
        CheckDialog mDialogExpires;
        CheckDialog mDialogGender;
        CheckDialog mDialogAge;

        /// <summary>
        /// 位置
        /// </summary>
        LocationInfo mLocation;
        #endregion

        #region 事件
        /// <summary>
        /// 开始
        /// </summary>
        public static void Start(Context context, LocationInfo location)
        {
            // The location travels under "extra.data", the same key OnActivityCreated reads.
            Intent intent = new Intent(context, typeof(NewTaskActivity));
            intent.PutExtra("extra.data", location);
            context.StartActivity(intent);
        }
        #endregion

        #region 方法
        /// <summary>
        /// 加载界面
        /// </summary>
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            //初始化位置
            mLocation = Intent.GetParcelableExtra("extra.data") as LocationInfo;
            // With no location passed in, LocationManager.Start fills mLocation asynchronously and
            // SaveTask refuses to submit until it does; on this path the address bar text is not
            // set here.
            if (null == mLocation)
            {
                LocationManager.Start(r =>
                {
                    mLocation = r;
                });
            }
            else
            {
                //初始化地址
                mIbAddress.ItemText = mLocation.Address;
            }

            //初始化数据
            mImages = new List<string>();
            // Starting with a single null puts one "add" cell in the grid and no images.
            mImages.Add(null);

            //设置RecyclerView控件
            mRecyclerView.SetLayoutManager(new WrapContentGridManager(this, 3));
            // The adapter reads mImages itself, so each change to that list below is followed by a
            // notify call.
            mRecyclerView.SetAdapter(mAdapter = new ImageAdapter(this, mImages));

            //初始化性别
            mIbGender.ItemText = "不限";

            //初始化截至时长
            InitTaskExpires();

            //初始化年齡
            InitTaskAgeRange();

            //绑定视图事件
            BindViewEvents();
        }

        /// <summary>
        /// 绑定视图事件（代码形式绑定视图事件）
        /// </summary>
        void BindViewEvents()
        {
            //提交按钮
            mBtnSubmit.Click += (a, b) =>
            {
                //保存任务
                SaveTask();
            };

            mAdapter.AddClick += (o, e) =>
            {
                // Only the null placeholder cell opens the picker, and the picker is told how many
                // more images it may return: with 4 chosen it gets 9 - 4 = 5.
                if (null == mImages[e.Position] && mCurrentImageNum < __MAX_IMAGE_NUM)
                {
                    LocalImageActivity.Start(this, __MAX_IMAGE_NUM - mCurrentImageNum, __REQUEST_IMAGE);
                }
            };

            mAdapter.DeleteClick += (o, e) =>
            {
                // At the limit the list has no placeholder, so one is appended before the removal,
                // letting the "add" cell reappear once a slot is free.
                if (mCurrentImageNum >= __MAX_IMAGE_NUM)
                {
                    mImages.Add(null);
                    mAdapter.NotifyItemRangeInserted(mImages.Count - 1, 1);
                }

                // The removal comes after the possible append, so e.Position still points at the
                // tapped image.
                mImages.RemoveAt(e.Position);
                mCurrentImageNum--;
                mAdapter.NotifyItemRemoved(e.Position);
            };

            mIbAddress.Click += (a, b) =>
            {
                // The location picker's reply comes back in OnActivityResult under
                // __REQUEST_LOCATION.
                LocationActivity.Strat(this, null, __REQUEST_LOCATION);
            };

            mIbExpires.Click += (a, b) =>
            {
                if (null == mDialogExpires)
                {
                    mDialogExpires = new CheckDialog(this);
                    // The dialog item ids are the expiry values themselves, which lets CheckedId
                    // be set straight from mExpires.
                    mDialogExpires.AddRange(mListExpires.Select(x => new ListItemInfo { Id = x.Value, Text = x.Text }));
                    mDialogExpires.CheckedIndexChanged += (o, e) =>
                    {
                        // e.Position indexes mListExpires because the dialog items were built from
                        // it in the same order.
                        var data = mListExpires[e.Position];
                        //消失
                        mDialogExpires.Dismiss();

                        mExpires = data.Value;
                        mIbExpires.ItemText = data.Text;
                    };
                    // Preselects the current value; this runs only once, when the dialog is first
                    // built.
                    mDialogExpires.CheckedId = mExpires;
                }
                mDialogExpires.Show();
            };

            mIbGender.Click += (a, b) =>
            {
                if (null == mDialogGender)
                {
                    mDialogGender = new CheckDialog(this);
                    // Id 0 is the "no preference" entry, and it equals the default value of the
                    // unassigned mGender field, so the first check lands on it.
                    var list = new List<ListItemInfo>()
                    {
                        new ListItemInfo{ Id = 0, Text = "不限" },
                        new ListItemInfo{ Id = (int)Genders.Male, Text = Genders.Male.Text() },
                        new ListItemInfo{ Id = (int)Genders.Female, Text = Genders.Female.Text() }
                    };
                    mDialogGender.AddRange(list);
                    mDialogGender.CheckedIndexChanged += (o, e) =>
                    {
                        mDialogGender.Dismiss();

                        var data = list[e.Position];
                        // Choosing id 0 stores Genders value 0 in mGender, which is what the
                        // request sends for no preference.
                        mGender = (Genders)data.Id;
                        mIbGender.ItemText = data.Text;
                    };
                    mDialogGender.CheckedId = (int)mGender;
                }
                mDialogGender.Show();
            };

            mIbAge.Click += (a, b) =>
            {
                if (null == mDialogAge)
                {
                    mDialogAge = new CheckDialog(this);
                    // Age dialog items use each range's Id, which is matched against mAgeId when
                    // the dialog is first built.
                    mDialogAge.AddRange(mListAgeRanges.Select(x => new ListItemInfo { Id = x.Id, Text = x.Text }));
                    mDialogAge.CheckedIndexChanged += (o, e) =>
                    {
                        mDialogAge.Dismiss();

                        var data = mListAgeRanges[e.Position];
                        // Only a non-null range updates the bounds and the label; otherwise the
                        // previous choice stays.
                        if (null != data)
                        {
                            mAgeMax = data.Max;
                            mAgeMin = data.Min;
                            mIbAge.ItemText = data.Text;
                        }
                    };
                    mDialogAge.CheckedId = mAgeId;
                }
                mDialogAge.Show();
            };
        }

        /// <summary>
        /// 保存任务
        /// </summary>
        void SaveTask()
        {
            //判断标题是不为空
            if (mEtTitle.Text.IsNullOrBlank())
            {
                Toast.Show(this, "请输入找人帮您做什么");
                return;
            }

            // The trimmed title must be one or more CJK ideographs from the unified and
            // compatibility ranges, word characters or digits, so spaces and punctuation inside it
            // fail.
            if (!mEtTitle.Text.Trim().RegexMatch("^[\\u4E00-\\u9FA5\\uF900-\\uFA2D\\w\\d]+$"))
            {
                Toast.Show(this, "找人做什么只能是中文、英文或数字");
                return;
            }

            //详细内容
            if (mEtContent.Text.IsNullOrBlank())
            {
                Toast.Show(this, "请输入需求描述");
                return;
            }

            //位置
            if (null == mLocation || !mLocation.IsValid)
            {
                // Submission needs a location that exists and reports IsValid, whether it came
                // from the intent, LocationManager or the picker.
                Toast.Show(this, "无法获取位置信息");
                return;
            }

            // Title and content are trimmed before sending, and the other fields come from the
            // item-bar selections; the images added next skip blank entries, which drops the null
            // placeholder.
            var request = new NewTaskRequest(Constants.SERVER_TASK_NEW)
            {
                Location = mLocation,
                Content = mEtContent.Text.Trim(),
                Title = mEtTitle.Text.Trim(),
                Expires = mExpires,
                Gender = mGender,
                AgeMax = mAgeMax,
                AgeMin = mAgeMin
            };
            //准备图片数据
            request.AddImage(mImages.Where(x => !x.IsNullOrBlank()).ToArray());
            //显示进度框
            var dialog = LoadingDialog.ShowDialog(this, null);
            //请求数据
            request.PostAsync(r =>
            {
                // The reply is handled on the UI thread because it dismisses the loading dialog
                // and may finish the activity.
                RunOnUiThread(() =>
                {
                    dialog.Dismiss();
                    //判断
                    if (!r.IsSuccess)
                    {
                        // On failure the form stays open with its content, so the user can submit
                        // again after the alert.
                        Helper.Mobile.Android.App.Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage);
                        dialog.Dispose();
                        return;
                    }

                    //关闭
                    Finish();
                });
            });
        }

        /// <summary>
        /// 初始化截至时长
        /// </summary>
        void InitTaskExpires()
        {
            mListExpires = TaskExpiresInfo.GetAll();
            // mExpires starts at 1440 and is looked up by value; SingleOrDefault expects at most
            // one entry with that value.
            var item = mListExpires.SingleOrDefault(x => x.Value == mExpires);
            if (null == item)
            {
                // If no entry matches, the last entry in the list is used and mExpires takes its
                // value.
                item = mListExpires[mListExpires.Count - 1];
                mExpires = item.Value;
            }
            mIbExpires.ItemText = item.Text;
        }

        void InitTaskAgeRange()
        {
            mListAgeRanges = TaskAgeRangeInfo.GetAll();

            // First() needs a non-empty list; the first range becomes the preselected choice, and
            // its Id is what the age dialog checks.
            var item = mListAgeRanges.First();
            mAgeId = item.Id;
            mAgeMax = item.Max;
            mAgeMin = item.Min;
            mIbAge.ItemText = item.Text;
        }
        #endregion
        
        #region 事件回调
        /// <summary>
        /// 收到返回结果
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            //取消
            if (Result.Ok != resultCode)
                return;

            // Cancelled results have already returned, so only confirmed picks reach here.
            switch (requestCode)
            {
                case __REQUEST_IMAGE:
                    var images = data.GetStringArrayListExtra("extra.data");
                    // Nothing is done when the picker returned no paths or the grid is already
                    // full.
                    if (null == images || images.Count == 0 || mCurrentImageNum >= __MAX_IMAGE_NUM)
                        return;

                    // The trailing null placeholder is removed first, so the count after AddRange
                    // is exactly the number of real paths.
                    mImages.RemoveAt(mImages.Count - 1);
                    mImages.AddRange(images);
                    // For example, with 3 images plus the placeholder and 4 picked: removing the
                    // placeholder leaves 3, adding gives 7, and since 7 is below 9 a new
                    // placeholder is appended, giving 8 entries.
                    mCurrentImageNum = mImages.Count;

                    // Paths beyond __MAX_IMAGE_NUM are cut off, and no placeholder is added when
                    // the grid is exactly full.
                    if (mCurrentImageNum > __MAX_IMAGE_NUM)
                        mImages.RemoveRange(__MAX_IMAGE_NUM, mCurrentImageNum - __MAX_IMAGE_NUM);
                    else if (mCurrentImageNum < __MAX_IMAGE_NUM)
                        mImages.Add(null);

                    mAdapter.NotifyDataSetChanged();
                    break;
                case __REQUEST_LOCATION:
                    // Replaces the current location with the picked one and shows its address on
                    // the address bar.
                    mLocation = data.GetParcelableExtra("extra.data") as LocationInfo;
                    mIbAddress.ItemText = mLocation.Address;
                    break;
            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        protected override void OnDestroy()
        {
            // Dialogs that are still showing are dismissed before the activity goes away.
            if (null != mDialogExpires && mDialogExpires.IsShowing)
                mDialogExpires.Dismiss();
            if (null != mDialogAge && mDialogAge.IsShowing)
                mDialogAge.Dismiss();
            if (null != mDialogGender && mDialogGender.IsShowing)
                mDialogGender.Dismiss();

            // AppContext.ClearTempDir runs on every destroy, before base.OnDestroy.
            AppContext.ClearTempDir();

            base.OnDestroy();
        }
        #endregion

        /// <summary>
        /// Grid adapter for the image paths: a non-blank path shows a thumbnail and a delete
        /// button, and a blank or null entry shows only the add button.
        /// </summary>
        class ImageAdapter : BaseAdapter<string, ImageAdapter.ViewHolder>
        {
            int mImageWidth;
            public ImageAdapter(Context context, IList<string> images)
                : base(context, images)
            {
                // Thumbnail size: the pixel value AppUtils.ToPixels gives for 48, scaled by 0.6
                // and truncated, so 96 becomes 57.
                mImageWidth = (int)(AppUtils.ToPixels(context, 48f) * 0.6);
            }

            protected override ViewHolder OnCreateHolder(View itemView, int viewType)
            {
                return new ViewHolder(itemView);
            }

            /// <summary>
            /// Handlers are attached once per created holder and read AdapterPosition at click
            /// time, so the reported position follows inserts and removals.
            /// </summary>
            protected override void OnItemViewCreated(ViewHolder holder)
            {
                holder.BtnDelete.Click += (a, b) =>
                {
                    DeleteClick?.Invoke(holder.BtnDelete, new ItemEventArgs<ViewHolder>(holder, holder.AdapterPosition));
                };

                holder.BtnAdd.Click += (a, b) =>
                {
                    AddClick?.Invoke(holder.BtnDelete, new ItemEventArgs<ViewHolder>(holder, holder.AdapterPosition));
                };
            }

            /// <summary>
            /// Raised with the holder and its current position; the activity decides what adding or
            /// deleting means for mImages.
            /// </summary>
            public event EventHandler<ItemEventArgs<ViewHolder>> DeleteClick;
            public event EventHandler<ItemEventArgs<ViewHolder>> AddClick;

            protected override int GetLayoutId(int viewType)
            {
                return Resource.Layout.task_new_img;
            }

            protected override void OnBindHolder(ViewHolder holder, int position)
            {
                var item = DataSource[position];

                if (!item.IsNullOrBlank())
                {
                    ImageLoader.Local(holder.ImageView, item, mImageWidth, mImageWidth);
                    holder.BtnAdd.Visibility = ViewStates.Gone;
                    holder.BtnDelete.Visibility = ViewStates.Visible;
                    holder.ImageView.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Clearing the bitmap stops a recycled holder from keeping the previous
                    // thumbnail behind the add button.
                    holder.ImageView.SetImageBitmap(null);
                    holder.BtnAdd.Visibility = ViewStates.Visible;
                    holder.BtnDelete.Visibility = ViewStates.Gone;
                    holder.ImageView.Visibility = ViewStates.Gone;
                }
            }

            /// <summary>
            /// Reports item clicks as disabled for every view type, which leaves the add and delete
            /// buttons as the only input.
            /// </summary>
            protected override bool IsItemClickEnabled(int viewType)
            {
                return false;
            }

            /// <summary>
            /// Each property carries the view id it is bound to in task_new_img.
            /// </summary>
            public new class ViewHolder : RecyclerView.ViewHolder
            {
                [ViewAttribute(Resource.Id.ivImage)]
                public ImageView ImageView { get; set; }
                [ViewAttribute(Resource.Id.ibDelete)]
                public ImageButton BtnDelete { get; set; }
                [ViewAttribute(Resource.Id.ibAdd)]
                public ImageButton BtnAdd { get; set; }
                public ViewHolder(View itemView)
                    : base(itemView)
                { }
            }
        }
    }
}
