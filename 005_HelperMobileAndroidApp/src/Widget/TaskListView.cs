/*
 * Renders a scrolling list of tasks. TaskAdapter binds each Task to a row ViewHolder and turns
 * taps on the row's parts into activity launches, a copy dialog, or TaskItemEvent notifications
 * that carry an EventType and a TaskEventArgs. Click handlers are attached once in OnViewCreated
 * and read holder.Position when they fire. OnBindViewHolder refills the row's text, visibility and
 * images each time a task is shown. Remote image loading is held back while IsScrolling is true,
 * then caught up in OnScrollStateChanged for the visible rows once scrolling stops.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Helper.Mobile;
using Helper.Mobile.Android;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Image;
using Helper.Mobile.Tasks;
using Helper.Mobile.ViewBind;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Helper.Mobile.Android.App.Widget
{
    /// <summary>
    /// List view whose nested TaskAdapter, EventType and TaskEventArgs supply the task rows and
    /// their events; apart from its constructors, the view adds no behavior of its own.
    /// </summary>
    public class TaskListView : LoadMoreListView
    {
        /// <summary>
        /// Maximum number of content lines shown while collapsed, and also the line count above
        /// which the expand/collapse toggle appears.
        /// </summary>
        const int CONTENT_DISPLAY_LINE = 5;

        /// <summary>
        /// Constructor used by the Xamarin runtime to wrap an existing Java object from its JNI
        /// handle.
        /// </summary>
        protected TaskListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// The shorter constructors chain down to the three-argument one, passing null attributes
        /// and a zero style attribute.
        /// </summary>
        public TaskListView(Context context) : this(context, null)
        {

        }

        public TaskListView(Context context, IAttributeSet attrs) : this(context, attrs, default(int))
        {

        }

        public TaskListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        /// <summary>
        /// Adapter that binds Task items to list_task rows and raises TaskItemEvent for comment
        /// item clicks and popup menu choices.
        /// </summary>
        public sealed class TaskAdapter : BaseListAdapter<Task, TaskAdapter.ViewHolder>
        {
            /// <summary>
            /// Width in pixels used to count content lines: the screen width minus 104 converted by
            /// AppUtils.ToPixels, e.g. a 1080 px screen minus a converted 312 gives 768.
            /// </summary>
            int mContentViewWidth;

            /// <summary>
            /// Positions whose content is bound expanded; OnBindViewHolder checks it with Contains,
            /// so any position not in the list is bound collapsed.
            /// </summary>
            IList<int> mFullTextExpand;

            /// <summary>
            /// Fallback avatar, decoded once in the constructor and shared by every row that has no
            /// cached user image while scrolling.
            /// </summary>
            Bitmap mUserDefaultImage;

            string mTipExpires;

            string mTipAccepted;

            /// <summary>
            /// Supplies the distance text appended to the city; when it is null or returns blank,
            /// only the city is shown.
            /// </summary>
            Func<Task, string> DistanceGetter;

            /// <summary>
            /// Raised with the task, the row position and the row height, for comment item clicks
            /// and for popup menu choices.
            /// </summary>
            public event EventHandler<TaskEventArgs> TaskItemEvent;

            protected override int LayoutId { get { return Resource.Layout.list_task; } }

            /// <summary>
            /// The tip strings and the default avatar are read once here and shared by every bound
            /// row.
            /// </summary>
            public TaskAdapter(Context context, IList<Task> list, Func<Task, string> fDistance) : base(context, list)
            {
                this.mFullTextExpand = new List<int>();
                this.mTipAccepted = context.Resources.GetString(Resource.String.task_accepter);
                this.mTipExpires = context.Resources.GetString(Resource.String.task_expires);
                this.mContentViewWidth = context.Resources.DisplayMetrics.WidthPixels - AppUtils.ToPixels(context, 104.0f);
                this.DistanceGetter = fDistance;
                this.mUserDefaultImage = BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.img_user_default);
            }

            /// <summary>
            /// Wires each row's handlers once per created view. Every handler looks up
            /// this[holder.Position] when it fires instead of using the position argument, so a
            /// recycled holder acts on whichever task it is currently bound to.
            /// </summary>
            protected override void OnViewCreated(ViewHolder holder, int position)
            {
                holder.UserImage.Click += (a, b) => UserDetailActivity.Start(this.Context, this[holder.Position].UserId);
                holder.UserNickName.Click += (a, b) => UserDetailActivity.Start(this.Context, this[holder.Position].UserId);
                holder.AccepterName.Click += (a, b) =>
                {
                    // Opens the accepter's profile only when the task is assigned and has an
                    // accepter id; otherwise the tap does nothing.
                    var task = this[holder.Position];
                    if (task.AccepterId != null && task.IsAssigned)
                        UserDetailActivity.Start(this.Context, task.AccepterId.Value);
                };

                holder.Comments.CommentItemClick += (o, e) =>
                {
                    var task = this[holder.Position];
                    // The measured height of the comment view's parent is sent as ItemHeight with
                    // the event.
                    var itemHeight = ((View)holder.Comments.Parent).MeasuredHeight;
                    TaskItemEvent?.Invoke(this, new TaskEventArgs(EventType.Comment, task, e.Data, holder.Position, itemHeight));
                };

                holder.Comments.AllCommentClick += (a, b) => Helper.Mobile.Android.App.Tasks.TaskDetailActivity.Start(
                    this.Context,
                    this[holder.Position].Id,
                    Helper.Mobile.Android.App.Tasks.TaskDetailActivity.TabIndex.Accepter);

                holder.Address.Click += (a, b) =>
                 {
                     MapActivity.Start(Context, this[holder.Position]);
                 };

                holder.Content.Click += (a, b) => Helper.Mobile.Android.App.Tasks.TaskDetailActivity.Start(
                    this.Context,
                    this[holder.Position].Id,
                    Helper.Mobile.Android.App.Tasks.TaskDetailActivity.TabIndex.Accepter);

                // A long press offers a single copy option; choosing it copies the current task's
                // content and shows a toast.
                holder.Content.LongClick += (a, b) =>
                 {
                     var dialog = new OptionDialog(this.Context);
                     dialog.Add(new ListItemInfo() { Id = 1, Text = "复制" });
                     dialog.OptionSelected += (f, g) =>
                     {
                         AppUtils.CopyToClipboard(this[holder.Position].Content);
                         Toast.Show(this.Context, "已复制");
                     };
                     dialog.Show();
                 };

                // The option button toggles the popup: a second tap while it is showing hides it
                // instead of reopening it.
                holder.BtnOption.Click += (a, b) =>
                 {
                     if (holder.IsPopMenuShowing)
                     {
                         holder.HidePopMenu();
                         return;
                     }

                     // The callback turns the chosen EventType into a TaskItemEvent for the task
                     // at the holder's current position.
                     holder.ShowPopMenu(this.Context, this[holder.Position], (type) =>
                    {
                        var task = this[holder.Position];
                        var itemHeight = ((View)holder.Comments.Parent).MeasuredHeight;
                        TaskItemEvent?.Invoke(this, new TaskEventArgs(type, task, null, holder.Position, itemHeight));
                    });

                 };
            }



            /// <summary>
            /// Rebinds every field of a possibly reused row, so any view state set in one branch
            /// must be reset for the other branches.
            /// </summary>
            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                var task = this[position];

                holder.ViewCount.Text = task.ViewCountText;
                holder.UserNickName.Text = task.UserNickName;

                holder.Title.Text = task.Title;
                // Content is bound expanded only if this position is in mFullTextExpand.
                holder.BindContent(task.Content, mContentViewWidth, mFullTextExpand.Contains(holder.Position));

                holder.Images.BindImages(task.Images);
                holder.Comments.BindComments(task);

                // While the list is idle, images load through ImageLoader.Remote; while scrolling,
                // remote loads are skipped and only BitmapCache is checked.
                if (!IsScrolling)
                {
                    ImageLoader.Remote(holder.UserImage, task.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
                    holder.Images.LoadImages();
                }
                else
                {
                    // A blank URL goes straight to the default avatar.
                    if (DataValidator.IsNullOrBlank(task.UserImageUrl))
                    {
                        holder.UserImage.SetImageBitmap(mUserDefaultImage);
                    }
                    else
                    {
                        var imageUrl = ImageLoader.ParseImageUrl(task.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
                        var bmp = BitmapCache.Instance.Get(imageUrl);


                        // The image tag holds the URL only when the cached bitmap is shown, and an
                        // empty string when the default avatar stands in.
                        holder.UserImage.SetTag(Resource.Id.image, bmp == null ? "" : imageUrl);
                        holder.UserImage.SetImageBitmap(bmp ?? mUserDefaultImage);
                    }
                }

                var distance = DistanceGetter?.Invoke(task);
                // With City "X" and distance "3 km" this shows "X / 3 km"; a null or blank
                // distance shows just the city.
                holder.Address.Text = DataValidator.IsNullOrBlank(distance) ? task.City : string.Format("{0} / {1}", task.City, distance);

                // All state-dependent views start hidden because the holder may still show the
                // previous task's state.
                holder.RemainTime.Visibility = ViewStates.Gone;
                holder.Time.Visibility = ViewStates.Gone;
                holder.Assigned.Visibility = ViewStates.Gone;
                holder.AccepterName.Visibility = ViewStates.Gone;
                holder.Tips.Visibility = ViewStates.Gone;

                // Assigned tasks show only the assigned marker and the accepter name; time, tips
                // and remaining time stay hidden.
                if (task.IsAssigned)
                {
                    holder.Assigned.Visibility = ViewStates.Visible;
                    holder.AccepterName.Visibility = ViewStates.Visible;
                    holder.AccepterName.Text = task.AccepterViewText;
                    return;
                }

                holder.Tips.Visibility = ViewStates.Visible;
                holder.Time.Visibility = ViewStates.Visible;

                holder.Time.Text = DataConverter.TextSinceNow(task.DateCreated);
                // Tips is visible but empty unless task.IsSelfAccepted is true.
                holder.Tips.Text = task.IsSelfAccepted ? mTipAccepted : null;

                // Expiry replaces the accepted tip and leaves RemainTime hidden, so only
                // unassigned, unexpired tasks reach the remaining-time lines.
                if (task.IsExpired)
                {
                    holder.Tips.Text = mTipExpires;
                    return;
                }

                holder.RemainTime.Visibility = ViewStates.Visible;
                holder.RemainTime.Text = task.RemainTimeText;
            }

            /// <summary>
            /// When scrolling settles, loads the avatar and grid images for each holder between the
            /// first and last visible indexes, catching up on what OnBindViewHolder skipped while
            /// IsScrolling was true.
            /// </summary>
            public override void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
            {
                base.OnScrollStateChanged(state, firstVisibleItemIndex, lastVisibileItemIndex);
                if (IsScrolling) return;

                foreach (var holder in this.GetViewHolders(firstVisibleItemIndex, lastVisibileItemIndex))
                {
                    var task = this[holder.Position];

                    ImageLoader.Remote(holder.UserImage, task.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
                    holder.Images.LoadImages();
                }
            }

            /// <summary>
            /// Holds the bound views of one row (filled through the View attributes), its option
            /// popup built on first use, and the measured content line count.
            /// </summary>
            public class ViewHolder : BaseListAdapter<Task, ViewHolder>.BaseViewHolder
            {
                /// <summary>
                /// Created on the first ShowPopMenu call and reused for every later show of this
                /// row.
                /// </summary>
                PopupWindow mPopMenu;

                Button mPopBtnAccept;
                Button mPopBtnComment;
                Button mPopBtnBad;
                Button mPopBtnComplaint;

                /// <summary>
                /// Line count of the current content at the adapter's width; BindContent sets it
                /// and SetContentExpand uses it as the expanded max lines.
                /// </summary>
                int mContentLine;

                [Helper.Mobile.ViewBind.View(Resource.Id.textVeiwCount)]
                public TextView ViewCount { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.imageViewUserIcon)]
                public ImageView UserImage { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewUserNickName)]
                public TextView UserNickName { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewTitle)]
                public TextView Title { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewContent)]
                public TextView Content { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textListFullText)]
                public TextView FullText { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.imgGridImages)]
                public ImageGrid Images { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewAddress)]
                public TextView Address { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewTime)]
                public TextView Time { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewRemainTime)]
                public TextView RemainTime { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.imageButtonOption)]
                public ImageButton BtnOption { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewTips)]
                public TextView Tips { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textViewAccepterName)]
                public TextView AccepterName { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.textAssigned)]
                public TextView Assigned { get; set; }

                [Helper.Mobile.ViewBind.View(Resource.Id.commentView)]
                public CommentView Comments { get; set; }

                public bool IsFullTextExpand { get; private set; }

                public bool IsPopMenuShowing { get; private set; }

                /// <summary>
                /// Does nothing if the popup is already showing. The menu and its button handlers
                /// are built only once, so the buttons keep invoking the callback passed on that
                /// first call; the adapter's callback reads holder.Position, so it still fits the
                /// row's later tasks.
                /// </summary>
                public void ShowPopMenu(Context context, Task task, Action<EventType> callback)
                {
                    if (this.IsPopMenuShowing) return;

                    if (this.mPopMenu == null)
                    {
                        var popView = LayoutInflater.From(context).Inflate(Resource.Layout.list_task_operation, null);
                        this.mPopMenu = new PopupWindow(popView, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                        this.mPopMenu.AnimationStyle = Resource.Style.TaskOptionDialogAnimation;
                        // A non-null background drawable is what lets PopupWindow close on outside
                        // touches on older Android versions.
                        this.mPopMenu.SetBackgroundDrawable(new BitmapDrawable(context.Resources, (Bitmap)null));
                        this.mPopMenu.OutsideTouchable = true;
                        // Keeps IsPopMenuShowing in step whenever the popup closes, whether by an
                        // outside touch or by a button.
                        this.mPopMenu.DismissEvent += (a, b) => this.IsPopMenuShowing = false;

                        // Measuring with 0 specs (Unspecified, size 0) gives the content's natural
                        // size, which the offsets below use.
                        popView.Measure(0, 0);

                        this.mPopBtnAccept = popView.FindViewById<Button>(Resource.Id.btnAccept);
                        this.mPopBtnComment = popView.FindViewById<Button>(Resource.Id.btnComment);
                        this.mPopBtnBad = popView.FindViewById<Button>(Resource.Id.btnBad);
                        this.mPopBtnComplaint = popView.FindViewById<Button>(Resource.Id.btnComplaint);

                        // Each button dismisses the popup before reporting its EventType.
                        this.mPopBtnAccept.Click += (a, b) =>
                        {
                            this.mPopMenu.Dismiss();
                            callback?.Invoke(EventType.Accept);
                        };
                        this.mPopBtnComment.Click += (a, b) =>
                        {
                            this.mPopMenu.Dismiss();
                            callback?.Invoke(EventType.Comment);
                        };
                        this.mPopBtnBad.Click += (a, b) =>
                        {
                            this.mPopMenu.Dismiss();
                            callback?.Invoke(EventType.DontLike);
                        };
                        this.mPopBtnComplaint.Click += (a, b) =>
                        {
                            this.mPopMenu.Dismiss();
                            callback?.Invoke(EventType.Complaint);
                        };
                    }

                    // Accept is enabled only for a task that is not self-accepted, expired or
                    // assigned; Comment only for one that is neither expired nor assigned. Both
                    // are recomputed on each show because the holder may now be bound to another
                    // task.
                    this.mPopBtnAccept.Enabled = !task.IsSelfAccepted && !task.IsExpired && !task.IsAssigned;
                    this.mPopBtnComment.Enabled = !task.IsExpired && !task.IsAssigned;

                    // Offsets from the anchor's bottom-left corner. With a 300 px wide, 100 px
                    // tall menu, left padding 20 and a 60 px button, x = -(300 - 10) = -290 puts
                    // the menu's right edge 10 px into the button, and y = -(100 + 60) / 2 = -80
                    // centers the menu vertically on the button.
                    var x = -(this.mPopMenu.ContentView.MeasuredWidth - this.BtnOption.PaddingLeft / 2);
                    var y = -(this.mPopMenu.ContentView.MeasuredHeight + this.BtnOption.Height) / 2;

                    this.mPopMenu.ShowAsDropDown(this.BtnOption, x, y);

                    this.IsPopMenuShowing = true;
                }

                public void HidePopMenu()
                {
                    // The null-conditional call lets this run before the popup exists; the flag is
                    // cleared either way.
                    this.mPopMenu?.Dismiss();
                    this.IsPopMenuShowing = false;
                }

                /// <summary>
                /// Measures the text with the Content view's paint at the given width to decide
                /// whether the toggle is needed. For example, 8 lines shows the toggle and displays
                /// 5 or 8 lines depending on expand, while 5 or fewer lines hides the toggle.
                /// </summary>
                public void BindContent(string text, int width, bool expand)
                {
                    this.Content.Text = text;
                    // Blank content hides both views and zeroes the line count.
                    if (DataValidator.IsNullOrBlank(text))
                    {
                        this.mContentLine = 0;
                        this.Content.Visibility = ViewStates.Gone;
                        this.FullText.Visibility = ViewStates.Gone;
                        return;
                    }

                    this.Content.Visibility = ViewStates.Visible;
                    // The layout is used only for its LineCount and is never drawn.
                    var layout = new StaticLayout(text, this.Content.Paint, width, global::Android.Text.Layout.Alignment.AlignNormal, 1.0f, 0.0f, false);
                    this.mContentLine = layout.LineCount;

                    if (this.mContentLine <= CONTENT_DISPLAY_LINE)
                    {
                        this.FullText.Visibility = ViewStates.Gone;
                        return;
                    }

                    this.FullText.Visibility = ViewStates.Visible;
                    SetContentExpand(expand);
                }

                /// <summary>
                /// Relies on mContentLine from a prior BindContent call; without one, expanding
                /// would set max lines to a stale or zero count. The FullText label switches
                /// between its collapse and full-text strings.
                /// </summary>
                public void SetContentExpand(bool expand)
                {
                    if (expand)
                    {
                        this.IsFullTextExpand = true;
                        this.Content.SetMaxLines(this.mContentLine);
                        this.FullText.Text = "收起";
                    }
                    else
                    {
                        this.IsFullTextExpand = false;
                        this.Content.SetMaxLines(CONTENT_DISPLAY_LINE);
                        this.FullText.Text = "全文";
                    }
                }
            }

        }

        /// <summary>
        /// Actions a row reports through TaskItemEvent. The four popup buttons map to them one to
        /// one, and Comment is also used for comment item clicks.
        /// </summary>
        public enum EventType
        {
            Accept,
            Comment,
            DontLike,
            Complaint
        }

        /// <summary>
        /// Event data for TaskItemEvent. TaskComment is set only for clicks on an existing comment
        /// and is null for popup choices; ItemHeight is the measured height of the comment view's
        /// parent when the event fires.
        /// </summary>
        public class TaskEventArgs : EventArgs
        {
            public TaskEventArgs(EventType type, Task task, TaskComment comment, int position, int itemHeight)
            {
                this.EventType = type;
                this.Task = task;
                this.TaskComment = comment;
                this.Position = position;
                this.ItemHeight = itemHeight;
            }

            public EventType EventType { get; }

            public Task Task { get; }

            public TaskComment TaskComment { get; }

            public int Position { get; }

            public int ItemHeight { get; }
        }
    }
}
