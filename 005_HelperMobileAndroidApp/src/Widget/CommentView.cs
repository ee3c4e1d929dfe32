/*
 * Shows up to five comments of a task in fixed, pre-built rows, plus a link to all comments.
 * InitView inflates the rows once. BindComments copies the first comments into mComments and fills
 * the rows, and each row's Tag is an index into that list. A tap raises CommentItemClick with the
 * row's comment. A long press opens a shared dialog that offers copying the text or opening the
 * commenter's profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Tasks;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Widget
{
    public class CommentView : FrameLayout
    {
        /// <summary>
        /// Both the number of rows built and the count above which the view-all link appears.
        /// </summary>
        private const int COMMENT_COUNT = 5;

        private const int OPTION_COPY = 1;
        private const int OPTION_USER_DETAIL = 2;

        [View(Resource.Id.layout_box)]
        private LinearLayout mLayoutBox;
        [View(Resource.Id.tv_more)]
        private TextView mViewMore;

        private LayoutInflater mInflater;
        /// <summary>
        /// A single wrap-content params object shared by every row.
        /// </summary>
        private LinearLayout.LayoutParams mLayoutParams;
        private List<TaskComment> mComments;
        private string mAllCommentText;

        private OptionDialog mOptionDialog;
        private TaskComment mSelectedComment;

        protected CommentView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CommentView(Context context) : this(context, null)
        {
        }

        public CommentView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public CommentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitView();
        }

        private void InitView()
        {
            mInflater = LayoutInflater.From(Context);
            mInflater.Inflate(Resource.Layout.layout_comment, this);
            ViewBinder.Bind(this);

            mLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            Visibility = ViewStates.Gone;
            mViewMore.Visibility = ViewStates.Gone;

            mViewMore.Click += (a, b) => { AllCommentClick?.Invoke(this, EventArgs.Empty); };

            mAllCommentText = Context.Resources.GetString(Resource.String.view_comment);

            for (int i = 0; i < COMMENT_COUNT; i++)
            {
                mLayoutBox.AddView(CreateItemView(i));
            }
        }

        public event EventHandler<CommentEventArgs> CommentItemClick;

        public event EventHandler AllCommentClick;

        public void BindComments(Task task)
        {
            // No comments hides the whole view and leaves mComments untouched.
            if (task.Comments == null || task.Comments.Count == 0)
            {
                Visibility = ViewStates.Gone;
                return;
            }
            if (mComments == null)
            {
                mComments = new List<TaskComment>(COMMENT_COUNT);
            }
            mComments.Clear();
            mComments.AddRange(task.Comments.Take(COMMENT_COUNT));

            // Rows past the bound comments are hidden and emptied; for example, 3 comments fill
            // rows 0 to 2 and hide rows 3 and 4.
            for (int i = 0, size = mComments.Count; i < mLayoutBox.ChildCount; i++)
            {
                TextView comView = mLayoutBox.GetChildAt(i) as TextView;
                if (i < size)
                {
                    comView.Visibility = ViewStates.Visible;
                    comView.Tag = (Java.Lang.Object)i;
                    comView.SetText(global::Android.Text.Html.FromHtml(mComments[i].GetHtmlText()), TextView.BufferType.Normal);
                }
                else
                {
                    comView.Visibility = ViewStates.Gone;
                    comView.Text = null;
                }
            }

            Visibility = ViewStates.Visible;
            // Uses the task's total count, not the list length: 5 loaded comments with CommentNum
            // 12 show the link with 12, while CommentNum 5 hides it.
            mViewMore.Visibility = task.CommentNum > COMMENT_COUNT ? ViewStates.Visible : ViewStates.Gone;
            mViewMore.Text = string.Format(mAllCommentText, task.CommentNum);
        }

        private TextView CreateItemView(int index)
        {
            // Inflated without a parent, so the layout params are set by hand before the row is
            // added.
            TextView itemView = mInflater.Inflate(Resource.Layout.layout_comment_item, null) as TextView;
            if (itemView != null)
            {
                itemView.LayoutParameters = mLayoutParams;
                // The index tag ties the row to a position in mComments; BindComments sets it
                // again on each bind.
                itemView.Tag = (Java.Lang.Object)index;

                itemView.Click += OnItemClick;
                itemView.LongClick += OnItemLongClick;
            }
            return itemView;
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            TaskComment data = GetViewData(sender as TextView);
            if (data == null)
            {
                return;
            }
            CommentItemClick?.Invoke(this, new CommentEventArgs(data));
        }

        private void OnItemLongClick(object sender, EventArgs e)
        {
            mSelectedComment = GetViewData(sender as TextView);
            // The dialog and its handler are built once and reused. The handler reads
            // mSelectedComment when an option is picked, so it acts on the last long-pressed row.
            if (mOptionDialog == null)
            {
                mOptionDialog = new OptionDialog(Context);
                mOptionDialog.Add(new ListItemInfo { Id = OPTION_COPY, Text = "复制" });
                mOptionDialog.Add(new ListItemInfo { Id = OPTION_USER_DETAIL, Text = "TA的资料" });

                mOptionDialog.OptionSelected += (o, args) =>
                {
                    TaskComment data = mSelectedComment;
                    switch (args.SelectedItem.Id)
                    {
                        case OPTION_COPY:
                            AppUtils.CopyToClipboard(data.Content);
                            Toast.Show(Context, "已复制");
                            break;

                        case OPTION_USER_DETAIL:
                            User.UserDetailActivity.Start(Context, data.UserId);
                            break;
                    }
                };
            }
            mOptionDialog.Show();
        }

        /// <summary>
        /// Converts the row's index tag back to an int and returns that entry of mComments; a row
        /// without a tag gives null.
        /// </summary>
        private TaskComment GetViewData(TextView view)
        {
            if (view?.Tag == null)
            {
                return null;
            }
            int index = DataConverter.ToInt(view.Tag);
            return mComments[index];
        }

        /// <summary>
        /// Carries the tapped comment to CommentItemClick handlers.
        /// </summary>
        public class CommentEventArgs : EventArgs
        {
            public TaskComment Data { get; }

            public CommentEventArgs(TaskComment data)
            {
                Data = data;
            }
        }
    }
}
