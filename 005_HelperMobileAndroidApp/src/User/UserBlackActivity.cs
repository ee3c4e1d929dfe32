/*
 * Shows the user's block list as a paged list. A tap opens a blocked user's details, and delete
 * mode lets rows be picked and removed from the list. FetchBlackUsers posts a RequestPaging for 20
 * rows at a time, starting at row 0 for an initial load or retry and after the rows already held
 * for a load-more. It switches between the loading, error and list views on the UI thread. The
 * selection is kept by position in mCheckedItems and read by the adapter through a delegate.
 * UpdateDeleteState enters and leaves delete mode and is where the whole selection is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Helper.Mobile.Android.App.User
{
    using Helper.Mobile.Android.App.Widget;
    using Helper.Mobile.ViewBind;
    using Helper.Mobile.Tasks;

    /// <summary>
    /// 黑名单
    /// </summary>
    [Activity(Label = "黑名单", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.user_black_list_activity)]
    public class UserBlackActivity : BaseActivity
    {
        /// <summary>
        /// The page size: the row limit of each request.
        /// </summary>
        private const int __MAX_ROW_NUM = 20;

        #region 绑定视图

        /// <summary>
        /// Hidden during an initial load and left hidden if that load fails; shown again once a
        /// page arrives.
        /// </summary>
        [ViewAttribute(Resource.Id.User_BlackList_ListView)]
        private LoadMoreListView mListView;

        /// <summary>
        /// Set as the list's EmptyView, so it shows in place of the list when the adapter has no
        /// rows.
        /// </summary>
        [ViewAttribute(Resource.Id.User_BlackList_EmptyView)]
        private TextView mEmptyView;

        /// <summary>
        /// Visible only while an initial load or a retry from the error view is waiting for its
        /// answer.
        /// </summary>
        [ViewAttribute(Resource.Id.User_BlackList_LoadingView)]
        private View mLoadingView;

        /// <summary>
        /// Shows the failure message of an initial load; its retry click starts the initial load
        /// again.
        /// </summary>
        [ViewAttribute(Resource.Id.User_BlackList_ErrorView)]
        private ErrorView mErrorView;

        #endregion

        /// <summary>
        /// Rows in server order; their count is the start row of the next load-more, and the keys
        /// of mCheckedItems are positions in this list.
        /// </summary>
        private List<Helper.Mobile.User.UserBlack> mUsers;

        private Adapter mAdapter;

        /// <summary>
        /// Selected rows keyed by position, added and removed by taps and cleared by
        /// UpdateDeleteState.
        /// </summary>
        private Dictionary<int, Helper.Mobile.User.UserBlack> mCheckedItems;

        /// <summary>
        /// The three action items are found in OnCreateOptionsMenu and stay null until then, which
        /// SetActionMenuVisible allows for.
        /// </summary>
        private IMenuItem mMenuCancel;

        private IMenuItem mMenuSelectAll;

        private IMenuItem mMenuDelete;

        /// <summary>
        /// The list and selection are created before the adapter because its delegate reads
        /// mCheckedItems; the initial load follows the event wiring.
        /// </summary>
        protected override void OnActivityCreated(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            this.mUsers = new List<Helper.Mobile.User.UserBlack>();
            this.mCheckedItems = new Dictionary<int, Helper.Mobile.User.UserBlack>();

            this.mAdapter = new Adapter(this, mUsers, (index) =>
            {
                return this.mCheckedItems.ContainsKey(index);
            });
            this.mListView.Adapter = this.mAdapter;
            this.mListView.EmptyView = this.mEmptyView;


            this.BindViewEvents();
            this.FetchBlackUsers(LoadAction.Init);
        }

        private void FetchBlackUsers(LoadAction action)
        {
            // An error shown by an earlier failure is hidden before each new request.
            this.mErrorView.Visibility = ViewStates.Gone;
            if (action == LoadAction.Init)
            {
                // An initial load or a retry starts again from the first row, and the list is
                // hidden behind the loading view until the result comes back.
                this.mLoadingView.Visibility = ViewStates.Visible;
                this.mListView.Visibility = ViewStates.Gone;
            }

            // A load-more starts after the rows held, so rows deleted here shift it as they shift
            // the server's list, and a failed page is asked for again.
            var request = new RequestPaging(Constants.SERVER_USER_BLACKUSER)
            {
                StartRowIndex = action == LoadAction.More ? this.mUsers.Count : 0,
                MaxRowNum = __MAX_ROW_NUM
            };
            request.PostAsync((r) =>
            {
                this.RunOnUiThread(() =>
                {
                    // The loading view is hidden on success and failure alike.
                    this.mLoadingView.Visibility = ViewStates.Gone;

                    // On failure the reaction depends on the kind of load, and the rows already
                    // held are never touched.
                    if (!r.IsSuccess)
                    {
                        switch (action)
                        {
                            case LoadAction.Init:
                                // A failed initial load shows its message in the error view while
                                // the list stays hidden.
                                this.mErrorView.Visibility = ViewStates.Visible;
                                this.mErrorView.Text = r.ErrorMessage;
                                break;

                            case LoadAction.More:
                                // After a failed load-more, the footer offers a tap that asks for
                                // the same rows again.
                                this.mListView.NotifyLoadCompleted(true, false);
                                Toast.Show(this, r.ErrorMessage);
                                break;

                            default:
                                // Any other action gets only a toast.
                                Toast.Show(this, r.ErrorMessage);
                                break;
                        }
                        return;
                    }

                    var list = r.ToObject<List<Helper.Mobile.User.UserBlack>>();
                    // Only a load-more keeps the current rows; an initial load or retry replaces
                    // them.
                    if (action != LoadAction.More)
                    {
                        this.mUsers.Clear();
                    }
                    this.mUsers.AddRange(list);
                    // More rows are offered while fewer than the server's total are held. With a
                    // total of 45, pages of 20 bring the count to 20 and then 40, both keeping
                    // load-more on; the third page reaches 45 and ends it.
                    this.mListView.NotifyLoadCompleted(mUsers.Count < r.TotalRowCount, true);

                    this.mAdapter.NotifyDataSetChanged();

                    // Shows the list again after an initial load had hidden it.
                    this.mListView.Visibility = ViewStates.Visible;
                });
            });
        }

        private void BindViewEvents()
        {
            // Load-more and the footer's retry both ask for the rows after those held, so a retry
            // repeats the failed page.
            this.mListView.MoreLoading += (a, b) =>
            {
                this.FetchBlackUsers(LoadAction.More);
            };

            this.mListView.ErrorRetry += (a, b) =>
            {
                this.FetchBlackUsers(LoadAction.More);
            };

            this.mListView.ItemClick += (o, e) =>
            {
                // Outside delete mode a tap opens the detail screen for the row's BlackId. Inside
                // delete mode it toggles the row's selection and updates the count in the title.
                var item = this.mUsers[e.Position];
                if (!mAdapter.IsDeletingMode)
                {
                    UserDetailActivity.Start(this, item.BlackId, false, false, null);
                    return;
                }
                if (this.mCheckedItems.ContainsKey(e.Position))
                {
                    this.mCheckedItems.Remove(e.Position);
                }
                else
                {
                    this.mCheckedItems.Add(e.Position, item);
                }

                this.mAdapter.NotifyDataSetChanged();

                this.mToolBar.Title = string.Format("已选择 ({0})", this.mCheckedItems.Count);
            };

            this.mListView.ItemLongClick += (o, e) =>
            {
                // Enters delete mode with the long-pressed row already selected.
                this.UpdateDeleteState(true, e.Position);
            };

            this.mErrorView.RetryClick += (a, b) =>
            {
                // The error view's retry starts over from row 0 with the loading view shown.
                FetchBlackUsers(LoadAction.Init);
            };
        }

        private void DoDelete()
        {
            // Selected rows are sent by BlackId in one request; with nothing selected a toast asks
            // for a choice and nothing is posted.
            var values = this.mCheckedItems.Select(x => x.Value.BlackId).ToArray();
            if (values.Length == 0)
            {
                Toast.Show(this, "请选择要删除的项");
                return;
            }

            var dialog = Helper.Mobile.Android.App.Dialog.LoadingDialog.ShowDialog(this, null, false);

            var request = new Request<Guid[]>(Constants.SERVER_USER_BLACKUSER_DELETE, null)
            {
                Value = values
            };
            request.PostAsync((r) =>
            {
                this.RunOnUiThread(() =>
                {
                    // On failure the dialog is closed and the error shown, leaving delete mode and
                    // the selection as they were.
                    if (!r.IsSuccess)
                    {
                        dialog.Dismiss();
                        Helper.Mobile.Android.App.Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                        return;
                    }
                    // On success the ids go through UserBlack.Delete and the rows leave mUsers by
                    // BlackId. Delete mode is then left, which drops the selection whose positions
                    // have shifted.
                    Helper.Mobile.User.UserBlack.Delete(values);
                    this.mUsers.RemoveAll(x => values.Contains(x.BlackId));
                    this.UpdateDeleteState(false);

                    dialog.Dismiss();
                });
            });
        }

        private void UpdateDeleteState(bool deleting, int position = -1)
        {
            // The earlier selection is dropped whether delete mode is being entered or left.
            this.mCheckedItems.Clear();

            // A row is preselected only when entering and only for a position inside mUsers; the
            // default -1 selects nothing. A long press on row 0 gives the title 已选择 (1).
            if (position > -1 && position < this.mUsers.Count && deleting)
            {
                this.mCheckedItems.Add(position, this.mUsers[position]);
            }

            this.mAdapter.IsDeletingMode = deleting;
            SetActionMenuVisible(deleting);
            mAdapter.NotifyDataSetChanged();

            // Leaving delete mode restores the back icon and the activity's own title.
            this.mToolBar.SetNavigationIcon(deleting ? Resource.Drawable.a_ic_cancel : Resource.Drawable.a_ic_back);
            this.mToolBar.Title = deleting ? string.Format("已选择 ({0})", this.mCheckedItems.Count) : Title;
        }

        protected override void OnNavigationClick(object sender, EventArgs e)
        {
            // In delete mode the navigation button cancels the selection instead of closing the
            // screen.
            if (this.mAdapter.IsDeletingMode)
            {
                this.UpdateDeleteState(false, -1);
            }
            else
            {
                Finish();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.cancel_selectall_delete_actionbar_menu, menu);
            this.mMenuCancel = menu.FindItem(Resource.Id.Actionbar_Cancel);
            this.mMenuSelectAll = menu.FindItem(Resource.Id.Actionbar_SelectAll);
            this.mMenuDelete = menu.FindItem(Resource.Id.Actionbar_DeleteMenu);

            // The action items start hidden and appear only in delete mode.
            SetActionMenuVisible(false);
            return base.OnCreateOptionsMenu(menu);
        }

        private void SetActionMenuVisible(bool isVisible)
        {
            // The null checks cover calls made before the menu has been created.
            this.mMenuCancel?.SetVisible(isVisible);
            this.mMenuSelectAll?.SetVisible(isVisible);
            this.mMenuDelete?.SetVisible(isVisible);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;
            if (itemId == Resource.Id.Actionbar_Cancel)
            {
                this.UpdateDeleteState(false, -1);
            }
            else if (itemId == Resource.Id.Actionbar_DeleteMenu)
            {
                this.DoDelete();
            }
            else if (itemId == Resource.Id.Actionbar_SelectAll)
            {
                var invalidating = false;
                // Select all adds only positions not yet checked; with 4 rows and 1 checked it
                // adds 3 and the title becomes 已选择 (4). Nothing is redrawn when every row was
                // already checked.
                for (int i = 0, count = this.mUsers.Count; i < count; i++)
                {
                    if (!this.mCheckedItems.ContainsKey(i))
                    {
                        this.mCheckedItems.Add(i, this.mUsers[i]);

                        invalidating = true;
                    }
                }

                if (invalidating)
                {
                    this.mAdapter.NotifyDataSetChanged();
                    this.mToolBar.Title = string.Format("已选择 ({0})", this.mCheckedItems.Count);
                }
            }
            // The base handler still runs for every item, and its result is returned.
            return base.OnOptionsItemSelected(item);
        }

        #region Android 生命周期函数

        /// <summary>
        /// 按下类方法事件
        /// </summary>
        /// <param name="keyCode"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Back in delete mode leaves that mode and consumes the key, so the screen stays open;
            // otherwise back is handled as usual.
            if (keyCode == Keycode.Back && this.mAdapter.IsDeletingMode)
            {
                this.UpdateDeleteState(false, -1);
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        #endregion

        #region ListView 的适配器

        /// <summary>
        /// Binds each UserBlack to a row with avatar, nickname and a checkbox. The checked state
        /// comes from the activity through the delegate given to the constructor.
        /// </summary>
        class Adapter : Helper.Mobile.Android.App.Adapter.BaseListAdapter<Helper.Mobile.User.UserBlack, Adapter.ViewHolder>
        {
            #region Constructor

            private Func<int, bool> fIsItemCheck;

            public Adapter(global::Android.Content.Context context, IList<Helper.Mobile.User.UserBlack> datasource, Func<int, bool> fIsItemCheck)
                : base(context, datasource)
            {
                this.fIsItemCheck = fIsItemCheck;
            }

            #endregion

            #region Public Property

            /// <summary>
            /// Read on every bind; the activity sets it and then notifies the adapter so that rows
            /// show or hide their checkboxes.
            /// </summary>
            public bool IsDeletingMode { get; set; }

            #endregion

            protected override int LayoutId
            {
                get { return Resource.Layout.user_black_list_activity_list_item; }
            }

            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                // The row and its checked state are looked up by the holder's position. The avatar
                // is loaded from BlackImageUrl with USER_IMAGE_SIZE as both width and height.
                var item = this[holder.Position];
                holder.UserNickName.Text = item.BlackNickName;
                holder.CheckBox.Visibility = IsDeletingMode ? ViewStates.Visible : ViewStates.Gone;
                holder.CheckBox.Checked = this.fIsItemCheck(holder.Position);
                Helper.Mobile.Image.ImageLoader.Remote(holder.Image, item.BlackImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
            }

            public class ViewHolder : BaseViewHolder
            {
                [ViewAttribute(Resource.Id.User_BlackList_Item_Image)]
                public ImageView Image { get; set; }

                [ViewAttribute(Resource.Id.User_BlackList_Item_TextView)]
                public TextView UserNickName { get; set; }

                [ViewAttribute(Resource.Id.User_BlackList_Item_CheckBox)]
                public CheckedTextView CheckBox { get; set; }
            }
        }
        #endregion
    }
}
