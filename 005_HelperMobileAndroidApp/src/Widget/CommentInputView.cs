/*
 * Comment entry bar that keeps unsent drafts. Show binds it to a task, or to a comment being
 * replied to, refills the text from the draft cache and raises the keyboard. Dismiss stores the
 * trimmed text as a draft or drops a blank one, then resets through Restore. SaveComment posts the
 * text to the server; on success it drops the draft, resets and raises Saved with the returned
 * comment. GetCacheId decides which draft belongs to the current target.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Widget
{
    public class CommentInputView : RelativeLayout
    {
        [View(Resource.Id.progress_box)]
        private global::Android.Views.View mProgressBox;
        [View(Resource.Id.et_content)]
        private EditText mEtContent;
        [View(Resource.Id.btn_submit)]
        private Button mBtnSubmit;

        /// <summary>
        /// Drafts keyed by GetCacheId; emptied when the view leaves the window.
        /// </summary>
        private Dictionary<Guid, string> mCommentCache;
        private Task mTask;
        private TaskComment mComment;

        public CommentInputView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CommentInputView(Context context) : this(context, null)
        {
        }

        public CommentInputView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public CommentInputView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitView();
        }

        private void InitView()
        {
            LayoutInflater.From(Context).Inflate(Resource.Layout.layout_comment_input, this);
            ViewBinder.Bind(this);

            // On by default, so the view starts hidden and hides again after a successful save.
            IsAutoHidden = true;

            mProgressBox.Visibility = ViewStates.Gone;
            mBtnSubmit.Visibility = ViewStates.Visible;

            mCommentCache = new Dictionary<Guid, string>(8);

            if (IsAutoHidden)
            {
                Visibility = ViewStates.Gone;
            }

            // While visible, every layout pass raises Showing. IsKeyboardShowing latches true the
            // first time the bottom edge passes 100 px and stays true until Show resets it.
            LayoutChange += (o, e) =>
            {
                if (Visibility != ViewStates.Visible)
                {
                    return;
                }

                Showing?.Invoke(this, EventArgs.Empty);

                if (IsKeyboardShowing)
                {
                    return;
                }
                IsKeyboardShowing = Bottom > 100;
            };

            mBtnSubmit.Click += (a, b) => { SaveComment(); };
        }

        /// <summary>
        /// Binds the targets without touching the UI or the draft cache.
        /// </summary>
        public void Setup(Task task, TaskComment comment = null)
        {
            mTask = task;
            mComment = comment;
        }

        /// <summary>
        /// A reply to someone else's comment is keyed by that comment's id. The user's own comment,
        /// or no comment, is keyed by the task, using the comment's task id when no task is set.
        /// With no comment, mTask must be set.
        /// </summary>
        private Guid GetCacheId()
        {
            if (mComment != null)
            {
                return mComment.UserId != UserToken.CurrentToken.Id ? mComment.Id : mTask?.Id ?? mComment.TaskId;
            }
            return mTask.Id;
        }

        public void Show(Task task, TaskComment comment, Action callback = null)
        {
            mTask = task;
            mComment = comment;
            // With nothing to comment on, both fields are left null and the view keeps its current
            // state.
            if (mTask == null && mComment == null)
            {
                return;
            }

            Guid cacheId = GetCacheId();
            string content;
            if (mCommentCache.TryGetValue(cacheId, out content))
            {
                mEtContent.Text = content;
            }

            // Replies to other users show a reply prompt with their nickname; anything else gets
            // the default hint.
            mEtContent.Hint = mComment != null && mComment.UserId != UserToken.CurrentToken.Id ?
                $"回复：{mComment.UserNickName}" : Context.Resources.GetString(Resource.String.label_content_hint);

            mProgressBox.Visibility = ViewStates.Gone;
            mBtnSubmit.Visibility = ViewStates.Visible;
            Visibility = ViewStates.Visible;

            mEtContent.RequestFocus();
            // Deferred 20 ms after the focus request; the caret is placed at the end of any
            // restored draft.
            mEtContent.PostDelayed(() =>
            {
                IsKeyboardShowing = false;
                AppUtils.ShowKeyboard(mEtContent);

                mEtContent.SetSelection(mEtContent.Text.Length);
            }, 20);

            callback?.Invoke();
        }

        public void Dismiss(bool hideView = true, Action callback = null)
        {
            if (mTask != null || mComment != null)
            {
                Guid cacheId = GetCacheId();
                // Blank text removes the draft, so an emptied field does not bring old text back
                // on the next Show.
                string content = mEtContent.Text.Trim();
                if (DataValidator.IsNullOrBlank(content))
                {
                    mCommentCache.Remove(cacheId);
                }
                else
                {
                    mCommentCache[cacheId] = content;
                }
            }

            Restore(hideView);
            callback?.Invoke();
        }

        /// <summary>
        /// With hide false, the task stays bound and the view stays visible. Only the reply target
        /// and the text are reset, so further input comments on the task.
        /// </summary>
        private void Restore(bool hide)
        {
            if (hide)
            {
                mTask = null;
            }
            mComment = null;

            if (hide)
            {
                Visibility = ViewStates.Gone;
            }
            mProgressBox.Visibility = ViewStates.Gone;
            mBtnSubmit.Visibility = ViewStates.Visible;

            AppUtils.HideKeyboard(mEtContent);

            mEtContent.Text = string.Empty;
            mEtContent.Hint = Context.Resources.GetString(Resource.String.label_content_hint);
        }

        private void SaveComment()
        {
            string content = mEtContent.Text;
            if (DataValidator.IsNullOrBlank(content))
            {
                return;
            }

            // Show with only a comment leaves mTask null; the comment then names the task.
            Guid taskId = mTask?.Id ?? mComment.TaskId;
            // A recipient is set only when replying to another user's comment.
            Guid? toUserId = (mComment != null && mComment.UserId != UserToken.CurrentToken.Id) ? mComment.UserId : (Guid?)null;
            // Fixed before sending, so a Show or Dismiss during the request cannot change which
            // draft is removed.
            Guid cacheId = GetCacheId();
            
            mProgressBox.Visibility = ViewStates.Visible;
            // Invisible keeps the button's space in the layout while the progress box shows.
            mBtnSubmit.Visibility = ViewStates.Invisible;

            new TaskCommentRequest(Constants.SERVER_TASK_COMMENT)
            {
                TaskId = taskId,
                Content = content,
                ToUserId = toUserId
            }.PostAsync((r, data) =>
            {
                mEtContent.Post(() =>
                {
                    // On failure the text and target are kept, so the user can submit again.
                    if (!r.IsSuccess)
                    {
                        mProgressBox.Visibility = ViewStates.Gone;
                        mBtnSubmit.Visibility = ViewStates.Visible;
                        Toast.Show(Context, r.ErrorMessage);
                        return;
                    }
                    mCommentCache.Remove(cacheId);
                    Restore(IsAutoHidden);
                    Saved?.Invoke(this, new SavedEventArgs(data));
                });
            });
        }

        public bool IsAutoHidden { get; set; }

        public bool IsKeyboardShowing { get; private set; }

        public event EventHandler Showing;

        public event EventHandler<SavedEventArgs> Saved;

        protected override void OnDetachedFromWindow()
        {
            if (mCommentCache != null)
            {
                mCommentCache.Clear();
            }
            base.OnDetachedFromWindow();
        }

        public class SavedEventArgs : EventArgs
        {
            public TaskComment Data { get; }

            public SavedEventArgs(TaskComment data)
            {
                Data = data;
            }
        }
    }
}
