/*
 * Shows the user's UserBadTag entries in a paged list, gives each row a nearby count for its tag,
 * and lets rows be picked and deleted. Pages come from UserBadTag.Fetch. Each page that returns
 * rows starts a count request. That request resolves the area code from LocationManager once, then
 * posts the page's tag names, and the counts are stored by tag in mItemNums. The adapter holds no
 * selection of its own: two delegates ask the activity for each row's count text and checked
 * state, both read from the activity's dictionaries. A long press enters delete mode; cancel,
 * back, navigation and a successful delete all leave it, each through UpdateDeleteState.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

namespace Helper.Mobile.Android.App.User
{
    using Helper.Mobile.Android.App.Dialog;
    using Helper.Mobile.Android.App.Widget;
    using Helper.Mobile.Tasks;
    using Helper.Mobile.User;
    using Helper.Mobile.Location;
    using Helper.Mobile.Image;
    using Helper.Mobile.Android;
    using Helper.Mobile.ViewBind;

    /// <summary>
    /// 不感兴趣的列表窗体
    /// </summary>
    [Activity(Label = "不感兴趣的", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    [ContentView(Resource.Layout.user_badtag_activity)]
    public class UserBadTagActivity : BaseActivity
    {
        #region 绑定视图

        /// <summary>
        /// Raises the MoreLoading, ItemClick and ItemLongClick events wired in BindViewEvents, and
        /// is told through NotifyLoadCompleted whether more pages may follow.
        /// </summary>
        [ViewAttribute(Resource.Id.User_BlackList_ListView)]
        private LoadMoreListView mListView;

        /// <summary>
        /// Set as the list's EmptyView, so it shows in place of the list while the adapter has no
        /// rows.
        /// </summary>
        [ViewAttribute(Resource.Id.User_BlackList_EmptyView)]
        private TextView mEmptyView;

        #endregion

        /// <summary>
        /// Page number passed to UserBadTag.Fetch; it starts at 1 and is raised by one before each
        /// load-more request.
        /// </summary>
        private int mPageIndex = 1;

        /// <summary>
        /// Rows in the order their pages arrived; the same list is handed to the adapter, and
        /// positions in it are the keys of mCheckedItems.
        /// </summary>
        private List<UserBadTag> mTags;

        private Adapter mAdapter;

        private string mAdCode;

        /// <summary>
        /// Selected rows keyed by list position; cleared whenever delete mode is entered or left,
        /// including right after a successful delete has shifted positions.
        /// </summary>
        private Dictionary<int, UserBadTag> mCheckedItems;

        /// <summary>
        /// Nearby count per tag name, filled as count responses arrive; a row whose tag has no
        /// entry yet shows an empty count.
        /// </summary>
        private Dictionary<string, int> mItemNums;
        
        /// <summary>
        /// The three action items are found in OnCreateOptionsMenu and stay null until then.
        /// </summary>
        private IMenuItem mMenuCancel;

        private IMenuItem mMenuSelectAll;
        
        private IMenuItem mMenuDelete;

        /// <summary>
        /// The shared list and dictionaries are created before the adapter because its delegates
        /// read them; then the list is bound and page 1 is requested.
        /// </summary>
        protected override void OnActivityCreated(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            this.mTags = new List<UserBadTag>();
            this.mCheckedItems = new Dictionary<int, UserBadTag>();
            this.mItemNums = new Dictionary<string, int>();
            this.mAdapter = new Adapter(
                this,
                mTags,
                (index) =>
                {
                    // The count is looked up by tag name, not position, so it stays right after
                    // rows are removed; a stored count of 5 gives 附近约有5个呼叫, and a tag not yet
                    // counted gives an empty string.
                    var tag = this.mTags[index];
                    int num;
                    if (this.mItemNums.TryGetValue(tag.Tag, out num))
                    {
                        return string.Format("附近约有{0}个呼叫", num);
                    }
                    return string.Empty;
                }, 
                (index) =>
                {
                    // A row shows as checked exactly when its position is a key of mCheckedItems.
                    return this.mCheckedItems.ContainsKey(index);
                });
            this.mListView.Adapter = this.mAdapter;
            this.mListView.EmptyView = this.mEmptyView;

            this.BindViewEvents();
            this.FetchTags(LoadAction.Init);
        }

        /// <summary>
        /// 获取标签
        /// </summary>
        /// <param name="action"></param>
        private void FetchTags(LoadAction action)
        {
            // The page is applied on the UI thread because it changes mTags, the adapter and the
            // list footer.
            UserBadTag.Fetch(this.mPageIndex, (r) =>
            {
                this.RunOnUiThread(() =>
                {
                    // A page of 20 or more rows is taken to mean more may follow, so load-more
                    // stays offered; a shorter page ends it.
                    this.mListView.NotifyLoadCompleted(r.Count >= 20, true);

                    this.mTags.AddRange(r);

                    this.mAdapter.NotifyDataSetChanged();

                    if (r.Count > 0)
                    {
                        // Only this page's tags are sent, so earlier pages keep their stored
                        // counts; an empty page sends no request.
                        FetchTagCount(r.Select(x => x.Tag).ToArray());
                    }
                });
            });
        }
        /// <summary>
        /// 获取标签对应的订单数量
        /// </summary>
        /// <param name="tags"></param>
        private void FetchTagCount(params string[] tags)
        {
            // The area code is looked up only while it is still blank; once stored, later pages
            // post their counts straight away.
            if (DataValidator.IsNullOrBlank(this.mAdCode))
            {
                LocationManager.Start((r) =>
                {
                    this.mAdCode = r.AdCode;
                    this.DoFetchTagCount(tags);

                }, false);
            }
            else
            {
                this.DoFetchTagCount(tags);
            }
        }
        private void DoFetchTagCount(params string[] tags)
        {
            // With no tags there is nothing to count, so no request is posted.
            if(tags.Length == 0)
            {
                return;
            }

            // The request pairs the stored area code with the tag names; the response is read as a
            // list of CountTagInfo holding a tag and its number.
            var request = new CountTagRequest(Constants.SERVER_TASK_TAG_COUNT)
            {
                AdCode = this.mAdCode,
                Tags = tags,
            };
            request.PostAsync((r) =>
            {
                // A failed response is dropped; the affected rows keep an empty count.
                if (!r.IsSuccess)
                {
                    return;
                }
                var items = r.ToObject<List<CountTagInfo>>();
                // An empty answer changes nothing, so no UI work is posted.
                if (items.Count > 0)
                {
                    // The callback may run off the UI thread, so the counts, which the rows read
                    // there, are stored on it along with the view refresh.
                    this.RunOnUiThread(() =>
                    {
                        foreach (var countTagInfo in items)
                        {
                            // A tag name that comes back again, for example when two pages hold
                            // the same tag, takes the newer count.
                            this.mItemNums[countTagInfo.Tag] = countTagInfo.Num;
                        }

                        // Redraws the visible rows, which read the new counts through the
                        // adapter's delegate.
                        this.mListView.InvalidateViews();
                    });
                }
            });
        }

        private void BindViewEvents()
        {
            this.mListView.MoreLoading += (a, b) =>
            {
                // The page number is raised before the request, so each load-more asks for the
                // page after the last one fetched.
                this.mPageIndex++;
                this.FetchTags(LoadAction.More);
            };

            this.mListView.ItemLongClick += (o, e) =>
            {
                // Enters delete mode with the long-pressed row already selected.
                this.UpdateDeleteState(true, e.Position);
            };

            this.mListView.ItemClick += (o, e) =>
            {
                // Outside delete mode a tap does nothing on this screen.
                if(!this.mAdapter.IsDeletingMode)
                {
                    return;
                }

                var item = this.mTags[e.Position];
                // A tap toggles the row: a checked position is removed and any other is added. The
                // adapter then redraws the checkboxes and the title shows the new count, for
                // example 已选择 (2).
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
        }

        private void DoDelete()
        {
            // All selected ids go in one request; with nothing selected a toast asks for a choice
            // and nothing is posted.
            var values = this.mCheckedItems.Select(x => x.Value.Id).ToArray();
            if (values.Length == 0)
            {
                Toast.Show(this, "请选择要删除的项");
                return;
            }

            var dialog = LoadingDialog.ShowDialog(this, null, false);

            var request = new Request<Guid[]>(Constants.SERVER_USER_BADTAG_DELETE, null)
            {
                Value = values
            };
            request.PostAsync((r) =>
            {
                this.RunOnUiThread(() =>
                {
                    // On failure the dialog is closed and the error shown, while delete mode and
                    // the selection stay as they were, so the same delete can be tried again.
                    if (!r.IsSuccess)
                    {
                        dialog.Dismiss();
                        AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                        return;
                    }
                    // On success the ids go through UserBadTag.Delete and the rows leave mTags by
                    // id. UpdateDeleteState then drops the selection, whose positions no longer
                    // match, leaves delete mode and notifies the adapter.
                    UserBadTag.Delete(values);
                    this.mTags.RemoveAll(x => values.Contains(x.Id));
                    this.UpdateDeleteState(false);

                    dialog.Dismiss();
                });
            });
        }

        private void UpdateDeleteState(bool deleting, int position = -1)
        {
            // Any earlier selection is dropped first, whether entering or leaving delete mode.
            this.mCheckedItems.Clear();

            // A row is preselected only when entering and only for a position inside mTags; the
            // default -1 selects nothing. A long press on row 3 of 10 gives one checked row and
            // the title 已选择 (1).
            if (position > -1 && position < this.mTags.Count && deleting)
            {
                this.mCheckedItems.Add(position, this.mTags[position]);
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

            // The action items start hidden and are shown only in delete mode.
            SetActionMenuVisible(false);
            return base.OnCreateOptionsMenu(menu);
        }

        private void SetActionMenuVisible(bool isVisible)
        {
            // The null checks cover calls that come before OnCreateOptionsMenu has stored the
            // items.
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
                // Select all adds only positions not yet checked; with 5 rows and 2 checked it
                // adds 3 and the title becomes 已选择 (5). When every row was already checked nothing
                // is redrawn.
                for (int i = 0, count = this.mTags.Count; i < count; i++)
                {
                    if (!this.mCheckedItems.ContainsKey(i))
                    {
                        this.mCheckedItems.Add(i, this.mTags[i]);

                        invalidating = true;
                    }
                }

                if (invalidating)
                {
                    this.mAdapter.NotifyDataSetChanged();
                    this.mToolBar.Title = string.Format("已选择 ({0})", this.mCheckedItems.Count);
                }
            }
            // The base handler runs for every item, including the three handled above, and its
            // result is returned.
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
        /// Binds each UserBadTag to a row holding its tag name, its count text and a checkbox. The
        /// count text and the checked state come from the activity through the two delegates given
        /// to the constructor.
        /// </summary>
        class Adapter : Helper.Mobile.Android.App.Adapter.BaseListAdapter<Helper.Mobile.User.UserBadTag, Adapter.ViewHolder>
        {
            #region Constructor

            private Func<int, string> fGetNumValue;
            private Func<int, bool> fIsItemCheck;

            public Adapter(global::Android.Content.Context context, IList<Helper.Mobile.User.UserBadTag> datasource, Func<int, string> fGetNumValue, Func<int, bool> fIsItemCheck)
                : base(context, datasource)
            {
                this.fGetNumValue = fGetNumValue;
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
                get { return Resource.Layout.user_badtag_activity_list_item; }
            }

            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                // The row and both delegates are looked up by the holder's position, so the text,
                // count and check all describe the same row.
                var item = this[holder.Position];
                holder.Tag.Text = item.Tag;
                holder.Num.Text = this.fGetNumValue(holder.Position);
                holder.CheckBox.Visibility = IsDeletingMode ? ViewStates.Visible : ViewStates.Gone;
                holder.CheckBox.Checked = this.fIsItemCheck(holder.Position);
            }

            public class ViewHolder : BaseViewHolder
            {
                [ViewAttribute(Resource.Id.User_BadTag_Item_TextView)]
                public TextView Tag { get; set; }

                [ViewAttribute(Resource.Id.User_BadTag_Item_Num)]
                public TextView Num { get; set; }

                [ViewAttribute(Resource.Id.User_BlackList_Item_CheckBox)]
                public CheckedTextView CheckBox { get; set; }
            }
        }
        #endregion
    }
}
