/*
 * Shows a user's album pictures in a three-column grid loaded from the server page by page, and
 * lets the user add local pictures, delete several at once, and set or clear a cover picture.
 * mImages is the one list that both the activity and its nested Adapter read, so each change to it
 * is followed by an adapter notify call. mListChecked holds the Ids picked in selection mode, and
 * the Adapter reads it through a Contains delegate. Picked pictures are inserted at the top as
 * local entries with a waiting status and uploaded one at a time, each taking the server Id on
 * success. Server callbacks switch back to the UI thread before they touch views or lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Helper;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Image;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Image;
using Helper.Mobile.User;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Helper.Mobile.ViewBind;
using Uri = Android.Net.Uri;

namespace Helper.Mobile.Android.App.User
{
    /// <summary>
    /// SingleTask launch mode makes a later Start reuse a running instance instead of stacking a
    /// second album screen.
    /// </summary>
    [Activity(Label = "个人相册", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.UserAlbumActivity)]
    public class UserAlbumActivity : BaseActivity
    {
        /// <summary>
        /// Rows asked for per page; it also decides whether the grid offers more, since a page
        /// shorter than this ends loading.
        /// </summary>
        const int __PAGE_SIZE = 15;
        const int __COL_COUNT = 3;

        /// <summary>
        /// Passed unchanged to LocalImageActivity.Start; it is not read anywhere else here.
        /// </summary>
        const int __MAX_IMAGE_NUM = 0;
        /// <summary>
        /// Request code that OnActivityResult matches to know that the result carries picked
        /// picture paths.
        /// </summary>
        const int __REQUEST_IMAGE = 1;

        /// <summary>
        /// Option ids for the long-press dialog; ShowLongClickMenu gives them to its items and
        /// switches on them when one is chosen.
        /// </summary>
        const int __MENU_SET_DEFAULT = 0;
        const int __MENU_CLEAR_DEFAULT = 1;
        const int __MENU_DELETE = 2;

        /// <summary>
        /// Values kept in UserAlbum.UploadStatus: 0 for a picture the server holds (loaded or
        /// uploaded), 2 for a picked picture still queued, 1 while its upload runs, -1 after a
        /// failed upload.
        /// </summary>
        const int __UPLOAD_STATE_SUCC = 0;
        const int __UPLOAD_STATE_WAIT = 2;
        const int __UPLOAD_STATE_UPLOADING = 1;
        const int __UPLOAD_STATE_FAILED = -1;

        [View(Resource.Id.mRecyclerView)]
        RecyclerViewX mRecyclerView;
        [View(Resource.Id.mLoadingView)]
        TextView mLoadingView;
        [View(Resource.Id.mEmptyView)]
        View mEmptyView;
        [View(Resource.Id.mErrorView)]
        ErrorView mErrorView;
        [View(Resource.Id.mAddImageButton)]
        ImageButton mAddImageButton;

        /// <summary>
        /// The same list object is passed to the Adapter as its data source, so inserts, removals
        /// and flag changes here must be followed by a notify call or the grid shows stale cells.
        /// </summary>
        List<Mobile.User.UserAlbum> mImages = new List<Mobile.User.UserAlbum>();
        /// <summary>
        /// Ids of the checked pictures; local pictures carry a locally made Guid until their upload
        /// replaces it with the server Id.
        /// </summary>
        List<Guid> mListChecked = new List<Guid>();
        Adapter mAdapter;
        /// <summary>
        /// Index of the last page asked for; reset to 0 on a full fetch and raised by one for each
        /// append.
        /// </summary>
        int mPageIndex = 0;
        /// <summary>
        /// Row total reported by the server, raised by the number of pictures picked so that the
        /// empty view stays hidden while they upload.
        /// </summary>
        int mTotalRowCount = 0;
        /// <summary>
        /// True while AddUserAlbums works through its queue; AddImage refuses new picks while it is
        /// set.
        /// </summary>
        bool mIsUploading = false;

        /// <summary>
        /// Filled in OnCreateOptionsMenu; UpdateToolBarTextAndButton swaps which of these four is
        /// visible as selection mode starts and ends.
        /// </summary>
        IMenuItem mMenuAdd;
        IMenuItem mMenuDelete;
        IMenuItem mMenuCancel;
        IMenuItem mMenuSelectAll;

        public static void Start(Activity activity)
        {
            var intent = new Intent(activity, typeof(UserAlbumActivity));
            activity.StartActivity(intent);
        }


        /// <summary>
        /// The grid and adapter are set up before BindViewEvents, which subscribes to adapter
        /// events, and before the first fetch, whose callback notifies the adapter.
        /// </summary>
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            mRecyclerView.SetLayoutManager(new GridLayoutManager(this, __COL_COUNT));
            // Passing mListChecked.Contains lets the adapter ask whether an Id is checked without
            // holding its own copy of the selection.
            mRecyclerView.SetAdapter(mAdapter = new Adapter(this, mImages, mListChecked.Contains));

            BindViewEvents();
            FetchData(LoadAction.FetchData);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.UserAlbumActivity, menu);

            mMenuAdd = menu.FindItem(Resource.Id.action_add);
            mMenuDelete = menu.FindItem(Resource.Id.action_delete);
            mMenuCancel = menu.FindItem(Resource.Id.action_cancel);
            mMenuSelectAll = menu.FindItem(Resource.Id.action_select_all);

            // Sets the items' visibility and the toolbar title for the current mode as soon as the
            // items exist.
            UpdateToolBarTextAndButton();

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_add: AddImage(); break;
                case Resource.Id.action_delete: DeleteImage(); break;
                case Resource.Id.action_cancel: ExitSelectMode(); break;
                case Resource.Id.action_select_all: SelectAll(); break;
            }

            return base.OnOptionsItemSelected(item);
        }


        /// <summary>
        /// Offers a clear-cover option for the current cover and a set-cover option for any other
        /// picture, each with a delete option; choosing delete enters selection mode with this
        /// picture checked.
        /// </summary>
        void ShowLongClickMenu(int position)
        {
            var dialog = new Dialog.OptionDialog(this);
            // The handler captures position as it was at the long press, so it acts on the cell
            // that was pressed.
            dialog.OptionSelected += (o, e) =>
            {
                switch (e.SelectedItem.Id)
                {
                    case __MENU_SET_DEFAULT: SetMainImage(position); break;
                    case __MENU_CLEAR_DEFAULT: ClearMainImage(); break;
                    case __MENU_DELETE: ChangeImageSelectState(position); break;
                }
            };

            var image = mImages[position];
            var options = new List<ListItemInfo>();
            if (image.IsDefault)
            {
                options.Add(new ListItemInfo { Id = __MENU_CLEAR_DEFAULT, Text = "取消封面" });
                options.Add(new ListItemInfo { Id = __MENU_DELETE, Text = "从相册中删除" });
            }
            else
            {
                options.Add(new ListItemInfo { Id = __MENU_SET_DEFAULT, Text = "设置为封面" });
                options.Add(new ListItemInfo { Id = __MENU_DELETE, Text = "从相册中删除" });
            }
            // Clearing first keeps options from any earlier fill of the dialog out of this list.
            dialog.Clear();
            dialog.AddRange(options);
            dialog.Show();
        }


        /// <summary>
        /// Wires grid paging, taps and long presses, the add button and the error retry button to
        /// the methods that handle them.
        /// </summary>
        void BindViewEvents()
        {
            mRecyclerView.MoreLoading += (a, b) => FetchData(LoadAction.AppendData);
            mRecyclerView.LoadMoreErrorRetry += (a, b) => FetchData(LoadAction.Retry);
            mAdapter.ItemLongClick += (o, e) =>
            {
                // Outside selection mode a long press opens the options dialog; inside it, it
                // toggles the picture like a tap.
                if (!mAdapter.IsSelecting) ShowLongClickMenu(e.Position);
                else ChangeImageSelectState(e.Position);
            };
            mAdapter.ItemClick += (o, e) =>
            {
                // Tapping a picture whose upload failed retries that one upload; any other tap
                // opens the viewer, and in selection mode a tap toggles the check.
                if (!mAdapter.IsSelecting)
                    if (mImages[e.Position].UploadStatus == __UPLOAD_STATE_FAILED) RunOnUiThread(async () => await AddOneUserAlbum(e.Position));
                    else ShowImage(e.Position);
                else ChangeImageSelectState(e.Position);
            };
            mAddImageButton.Click += (sender, e) => AddImage();

            mErrorView.RetryButton.Click += (a, b) => FetchData(LoadAction.FetchData);
        }


        /// <summary>
        /// Opens the local picture picker, whose result comes back through OnActivityResult under
        /// __REQUEST_IMAGE.
        /// </summary>
        void AddImage()
        {
            if (mIsUploading)
            {
                Dialog.AlertDialog.ShowDialog(this, "照片上传中，请等待上传完毕再添加");
                return;
            }

            LocalImageActivity.Start(this, __MAX_IMAGE_NUM, __REQUEST_IMAGE);
        }

        /// <summary>
        /// Asks the server to delete every checked Id after a confirmation; on success the matching
        /// pictures are dropped from mImages and the empty view shows if none remain.
        /// </summary>
        void DeleteImage()
        {
            if (mListChecked.Count <= 0)
            {
                Toast.Show(this, "请选择要删除的照片");
                return;
            }

            // The request is only built inside ConfirmClick, so cancelling the dialog sends
            // nothing and keeps the selection.
            var dialog = Dialog.ConfirmDialog.ShowDialog(this, "确定要删除选定的照片吗？");
            dialog.ConfirmClick += (a, b) =>
            {
                var loading = LoadingDialog.ShowDialog(this, null, false);

                new Request<Guid[]>(Constants.SERVER_USER_ALBUM_DELETE)
                {
                    // The Ids are copied into the array when the request is built, before
                    // selection mode is left.
                    Value = mListChecked.ToArray()
                }.PostAsync(r =>
                {
                    RunOnUiThread(() =>
                    {
                        loading.Dismiss();

                        if (!r.IsSuccess)
                        {
                            ExitSelectMode();
                            Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage);
                            return;
                        }

                        // Removes every picture whose Id was checked; the grid is redrawn by the
                        // NotifyDataSetChanged inside ExitSelectMode below, so that call must stay
                        // after the removal.
                        mImages.RemoveAll(x => mListChecked.Contains(x.Id));

                        if (mImages.Count <= 0)
                        {
                            mRecyclerView.Visibility = ViewStates.Gone;
                            mEmptyView.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            mRecyclerView.Visibility = ViewStates.Visible;
                            mEmptyView.Visibility = ViewStates.Gone;
                        }

                        // Clears the selection and leaves selection mode on success as on failure.
                        ExitSelectMode();
                    });
                });
            };
        }

        /// <summary>
        /// Makes the picture at position the cover after confirmation, then moves the IsDefault
        /// flag locally and redraws the two affected cells.
        /// </summary>
        void SetMainImage(int position)
        {
            var dialog = Dialog.ConfirmDialog.ShowDialog(this, "确定要将选定的照片设置成封面吗？");
            dialog.ConfirmClick += (a, b) =>
            {
                var dlg = LoadingDialog.ShowDialog(this, null, false);

                Guid imageId = mImages[position].Id;

                // The old cover is found before the request so its cell can be redrawn after the
                // flag moves; -1 means no picture is the cover yet.
                int oldDefaultImagePosition = -1;
                for (var i = 0; i < mImages.Count; i++)
                    if (mImages[i].IsDefault)
                    {
                        oldDefaultImagePosition = i;
                        break;
                    }

                new Request<Guid>(Constants.SERVER_USER_ALBUM_DEFAULT) { Value = imageId }.PostAsync(r =>
                {
                    RunOnUiThread(() =>
                    {
                        dlg.Dismiss();

                        if (!r.IsSuccess)
                        {
                            ExitSelectMode();
                            Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage);
                            return;
                        }

                        // Flags are changed by Id rather than by position; clearing all covers
                        // first leaves at most one picture flagged.
                        mImages.Where(x => x.IsDefault).ToList().ForEach(x => x.IsDefault = false);
                        mImages.Where(x => x.Id == imageId).ToList().ForEach(x => x.IsDefault = true);

                        // Example: cover at 4, new cover at 7 gives redraws of cells 7 and 4; with
                        // no earlier cover only cell 7 is redrawn.
                        mAdapter.NotifyItemChanged(position);
                        if (oldDefaultImagePosition >= 0) mAdapter.NotifyItemChanged(oldDefaultImagePosition);
                    });
                });
            };
        }

        /// <summary>
        /// Asks the server to clear the cover after confirmation, then unflags the first flagged
        /// picture and redraws its cell.
        /// </summary>
        void ClearMainImage()
        {
            var dialog = Dialog.ConfirmDialog.ShowDialog(this, "确定要清除封面照片吗？");
            dialog.ConfirmClick += (a, b) =>
            {
                var dlg = LoadingDialog.ShowDialog(this, null, false);

                new Request(Constants.SERVER_USER_ALBUM_DEFAULT_CLEAR)
                    .PostAsync(r =>
                    {
                        RunOnUiThread(() =>
                        {
                            dlg.Dismiss();

                            if (!r.IsSuccess)
                            {
                                ExitSelectMode();
                                Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage);
                                return;
                            }

                            for (var i = 0; i < mImages.Count; i++)
                            {
                                if (mImages[i].IsDefault)
                                {
                                    mImages[i].IsDefault = false;
                                    mAdapter.NotifyItemChanged(i);
                                    UpdateToolBarTextAndButton();
                                    break;
                                }
                            }
                        });
                    });
            };
        }


        /// <summary>
        /// Keeps the menu and toolbar in step with selection mode: add only outside it; delete,
        /// cancel and select-all only inside it, where the title shows the count of checked
        /// pictures.
        /// </summary>
        void UpdateToolBarTextAndButton()
        {
            // mAdapter may still be null when the menu is built, so a null adapter counts as not
            // selecting.
            if (mAdapter != null && mAdapter.IsSelecting)
            {
                mMenuAdd.SetVisible(false);
                mMenuDelete.SetVisible(true);
                mMenuCancel.SetVisible(true);
                mMenuSelectAll.SetVisible(true);
            }
            else
            {
                mMenuAdd.SetVisible(true);
                mMenuDelete.SetVisible(false);
                mMenuCancel.SetVisible(false);
                mMenuSelectAll.SetVisible(false);
            }

            if (mAdapter != null && mAdapter.IsSelecting)
            {
                mToolBar.SetNavigationIcon(Resource.Drawable.delete_cancel_selected);
                // Example: with three Ids in mListChecked the title reads the format string with 3
                // in place of the placeholder.
                mToolBar.Title = string.Format("已选择 ({0})", mListChecked.Count);
            }
            else
            {
                mToolBar.SetNavigationIcon(Resource.Drawable.delete_cancel_normal);
                // Outside selection mode the activity's own title comes back.
                mToolBar.Title = Title;
            }
        }

        /// <summary>
        /// Toggles the check on the picture at position and enters selection mode if it was off,
        /// then refreshes the grid and toolbar.
        /// </summary>
        void ChangeImageSelectState(int position)
        {
            var startsSelecting = false;
            if (!mAdapter.IsSelecting)
            {
                mAdapter.IsSelecting = true;
                startsSelecting = true;
            }

            // A position outside the list only switches selection mode on, with a full redraw so
            // every cell shows its check box.
            if (position < 0 || position >= mImages.Count)
            {
                if (startsSelecting) mAdapter.NotifyDataSetChanged();
                return;
            }

            var image = mImages[position];
            if (mListChecked.Contains(image.Id)) mListChecked.Remove(image.Id);
            else mListChecked.Add(image.Id);

            // Entering the mode changes every cell, since each one shows a check box, so the whole
            // grid is redrawn; later toggles only redraw one cell.
            if (startsSelecting) mAdapter.NotifyDataSetChanged();
            else mAdapter.NotifyItemChanged(position);

            UpdateToolBarTextAndButton();
        }

        /// <summary>
        /// Adds only Ids not yet checked so none are listed twice; example: five pictures with two
        /// checked adds three, for a count of five.
        /// </summary>
        void SelectAll()
        {
            mListChecked.AddRange(mImages.Where(x => !mListChecked.Contains(x.Id)).Select(x => x.Id));
            mAdapter.NotifyDataSetChanged();
            UpdateToolBarTextAndButton();
        }

        /// <summary>
        /// Leaves selection mode, empties the checked list and redraws all cells and the toolbar;
        /// delete, cancel, back and the navigation icon all end here.
        /// </summary>
        void ExitSelectMode()
        {
            mAdapter.IsSelecting = false;
            mListChecked.Clear();
            mAdapter.NotifyDataSetChanged();
            UpdateToolBarTextAndButton();
        }

        /// <summary>
        /// Loads one page of album pictures; FetchData starts over from row 0 with the loading
        /// view, AppendData moves to the next page, and Retry asks again for the current page.
        /// </summary>
        void FetchData(LoadAction action)
        {
            // A full fetch resets the paging counters and hides every view but the loading one
            // until the answer comes.
            if (action == LoadAction.FetchData)
            {
                mPageIndex = 0;
                mTotalRowCount = 0;
                mLoadingView.Visibility = ViewStates.Visible;
                mRecyclerView.Visibility = ViewStates.Gone;
                mEmptyView.Visibility = ViewStates.Gone;
                mErrorView.Visibility = ViewStates.Gone;
            }
            else if (action == LoadAction.AppendData) mPageIndex++;

            // Paging stops once the pages asked for reach the total reported by the server.
            // Example: 32 rows with a page size of 15 gives pages 0, 1 and 2; moving to index 3
            // reaches row 45, which is at least 32, so no request is sent.
            if (mPageIndex * __PAGE_SIZE >= mTotalRowCount
                && action == LoadAction.AppendData)
            {
                mRecyclerView.NotifyLoadCompleted(false, true);
                return;
            }

            // A further page starts after the pictures held that the service has (loaded or
            // uploaded), so deletes and uploads made here shift it as they shift its list.
            new RequestPaging(Constants.SERVER_USER_ALBUMS)
            {
                StartRowIndex = action == LoadAction.FetchData ? 0 : mImages.Count(x => x.UploadStatus == __UPLOAD_STATE_SUCC),
                MaxRowNum = __PAGE_SIZE
            }.PostAsync(r =>
            {
                RunOnUiThread(() =>
                {
                    // A failed first load shows the error view with the server message; a failed
                    // append only reports an error to the grid, which offers its retry.
                    if (action == LoadAction.FetchData)
                    {
                        mLoadingView.Visibility = ViewStates.Gone;
                        if (!r.IsSuccess)
                        {
                            mErrorView.Visibility = ViewStates.Visible;
                            mErrorView.Text = r.ErrorMessage;
                            return;
                        }
                    }
                    else
                    {
                        if (!r.IsSuccess)
                        {
                            mRecyclerView.NotifyLoadCompleted(true, false);
                            return;
                        }
                    }

                    // The server total replaces any count added by picks made since the last page.
                    var images = r.ToObject<List<Mobile.User.UserAlbum>>();
                    mTotalRowCount = r.TotalRowCount;

                    // New pictures are appended after those already shown; a page of at least
                    // __PAGE_SIZE rows tells the grid more may follow.
                    if (images.Count > 0)
                    {
                        var itemCount = mImages.Count;

                        mImages.AddRange(images);
                        mAdapter.NotifyItemRangeInserted(itemCount, images.Count);
                        mRecyclerView.NotifyLoadCompleted(images.Count >= __PAGE_SIZE, true);
                    }
                    else
                    {
                        // An empty page still redraws the grid and tells it no more pages are
                        // left.
                        mAdapter.NotifyDataSetChanged();
                        mRecyclerView.NotifyLoadCompleted(false, true);
                    }

                    // The grid or empty view is chosen by the server total rather than by the rows
                    // returned.
                    if (mTotalRowCount > 0)
                        mRecyclerView.Visibility = ViewStates.Visible;
                    else
                        mEmptyView.Visibility = ViewStates.Visible;

                    UpdateToolBarTextAndButton();
                });
            });
        }


        /// <summary>
        /// Handles the picker's result: each returned path becomes a local picture with a waiting
        /// status at the top of the grid, and the upload queue is started after the grid is
        /// redrawn.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled pick or any result other than Ok changes nothing.
            if (Result.Ok != resultCode) return;

            //选择图片
            if (requestCode == __REQUEST_IMAGE)
            {
                var imagePaths = data.GetStringArrayListExtra("extra.data");
                // Nothing is added when the picker returns no paths.
                if (imagePaths == null || imagePaths.Count == 0) return;

                mTotalRowCount += imagePaths.Count;
                // Each picture gets a fresh Guid so it can be checked or found before the server
                // assigns its Id.
                mImages.InsertRange(0, imagePaths.Select(x => new Mobile.User.UserAlbum
                {
                    ImageUrl = x,
                    IsLocal = true,
                    UploadStatus = __UPLOAD_STATE_WAIT,
                    Id = Guid.NewGuid()
                }));
                mAdapter.NotifyDataSetChanged();

                if (mTotalRowCount > 0)
                {
                    mRecyclerView.Visibility = ViewStates.Visible;
                    mEmptyView.Visibility = ViewStates.Gone;
                }
                else
                {
                    mEmptyView.Visibility = ViewStates.Visible;
                    mRecyclerView.Visibility = ViewStates.Gone;
                }

                // Posting through a background task and back to the UI thread runs the upload
                // queue after this callback returns, on the UI thread where the lists are changed.
                Task.Factory.StartNew(() =>
                {
                    RunOnUiThread(async () => await AddUserAlbums());
                });
            }
        }

        /// <summary>
        /// Uploads the waiting local pictures one at a time. The pictures are collected before the
        /// first upload begins and each one's position is looked up when its turn comes, as a
        /// delete made meanwhile moves them; one deleted before its turn is skipped. AddImage
        /// refuses new picks while mIsUploading is set.
        /// </summary>
        async Task AddUserAlbums()
        {
            mIsUploading = true;

            var waitingImages = new List<Mobile.User.UserAlbum>();
            for (var i = 0; i < mImages.Count; i++)
                if (mImages[i].IsLocal && mImages[i].UploadStatus == __UPLOAD_STATE_WAIT)
                    waitingImages.Add(mImages[i]);

            foreach (var image in waitingImages)
                if (mImages.Contains(image)) await AddOneUserAlbum(mImages.IndexOf(image));

            mIsUploading = false;
        }

        /// <summary>
        /// Uploads a single local picture, either from the batch or from a tap on a picture whose
        /// upload failed. Success takes the server Id and clears the status back to 0; failure sets
        /// -1, and a later tap on that cell calls this again for that cell only. The result goes to
        /// the picture itself, whose cell is found again after the await: picks and deletes made
        /// meanwhile move it.
        /// </summary>
        async Task AddOneUserAlbum(int position)
        {
            // The picture is read from position now, before the await, so this position must still
            // be valid when the call is made.
            var image = mImages[position];
            image.UploadStatus = __UPLOAD_STATE_UPLOADING;
            mAdapter.NotifyItemChanged(position);

            var request = new Mobile.User.AddUserAlbumRequest(Constants.SERVER_USER_ALBUM_ADD);
            request.AddImage(image.ImageUrl);

            // The request is awaited, so pictures in a batch upload one after another rather than
            // together.
            var r = await request.PostAsyncWait();
            if (r.IsSuccess)
            {
                var userAlbum = r.ToObject<Mobile.User.UserAlbum>();
                image.UploadStatus = __UPLOAD_STATE_SUCC;
                image.Id = userAlbum.Id;
            }
            else
            {
                image.UploadStatus = __UPLOAD_STATE_FAILED;
            }
            // A picture deleted while uploading is no longer in the list and gets no redraw.
            if (mImages.Contains(image)) mAdapter.NotifyItemChanged(mImages.IndexOf(image));
        }

        /// <summary>
        /// Opens the viewer on every picture in grid order, local paths included, starting at the
        /// tapped one, with the thumbnail size and the grid's size.
        /// </summary>
        void ShowImage(int position)
        {
            ImageViewerActivity.Start(this, new ImageExtraInfo
            {
                Images = mImages.Select(x => x.ImageUrl).ToArray(),
                DefaultIndex = position,
                SmallHeight = Constants.ALBUM_IMAGE_SIZE,
                SmallWidth = Constants.ALBUM_IMAGE_SIZE,
                SmallViewHeight = mRecyclerView.Height,
                SmallViewWidth = mRecyclerView.Width
            });
        }


        /// <summary>
        /// The navigation icon leaves selection mode first and only closes the screen outside it.
        /// </summary>
        protected override void OnNavigationClick(object sender, EventArgs e)
        {
            if (mAdapter.IsSelecting)
            {
                ExitSelectMode();
                return;
            }

            Finish();
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Back in selection mode is consumed to leave the mode instead of closing the screen.
            if (keyCode == Keycode.Back && mAdapter.IsSelecting)
            {
                ExitSelectMode();
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }


        /// <summary>
        /// Binds album pictures to grid cells, with a check box and tint in selection mode, an
        /// upload status label for local pictures and a cover label.
        /// </summary>
        class Adapter : RecyclerViewX.AdapterX<Mobile.User.UserAlbum, Adapter.ViewHolder>
        {
            /// <summary>
            /// A half-transparent black tint laid over checked pictures and pictures waiting for or
            /// going through upload.
            /// </summary>
            Color mColorFilter;
            Func<Guid, bool> fImageChecked;

            public bool IsSelecting { get; set; }

            public Adapter(Context context, IList<Mobile.User.UserAlbum> datasource, Func<Guid, bool> fImageChecked)
                : base(context, datasource)
            {
                this.fImageChecked = fImageChecked;
                mColorFilter = Color.ParseColor("#80000000");
            }

            /// <summary>
            /// One cell more than the data holds; OnBindHolder and OnScrollStateChanged hide that
            /// extra trailing cell.
            /// </summary>
            public override int ItemCount
            {
                get { return base.ItemCount + 1; }
            }

            protected override ViewHolder OnCreateHolder(View itemView, int viewType)
            {
                return new ViewHolder(itemView, viewType);
            }

            protected override int GetLayoutId(int viewType)
            {
                return Resource.Layout.UserAlbum_GridView_Item;
            }

            public override int GetItemViewType(int position)
            {
                return 0;
            }

            /// <summary>
            /// While the grid scrolls only the in-memory image cache is used; OnScrollStateChanged
            /// binds the cells on screen again when the state changes.
            /// </summary>
            protected override void OnBindHolder(ViewHolder holder, int position)
            {
                if (position < 0 || position >= DataSource.Count)
                {
                    holder.ItemView.Visibility = ViewStates.Gone;
                    return;
                }
                holder.ItemView.Visibility = ViewStates.Visible;

                var image = DataSource[position];

                if (!IsScrolling)
                {
                    if (image.IsLocal)
                        ImageLoader.Local(holder.ImageView, image.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE);
                    else
                        ImageLoader.Remote(holder.ImageView, image.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE);
                }
                else
                {
                    if (image.IsLocal)
                        ImageLoader.Memory(holder.ImageView, image.ImageUrl);
                    else
                        ImageLoader.Memory(holder.ImageView,
                            ImageLoader.ParseImageUrl(image.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE));
                }


                // The tint set here for a selected picture is kept by the upload-state block below,
                // which only adds the tint of an upload in progress.
                if (IsSelecting)
                {
                    // With no delegate, no picture counts as checked.
                    var selected = fImageChecked != null && fImageChecked(image.Id);
                    holder.CheckedView.Visibility = ViewStates.Visible;
                    holder.CheckedView.Checked = selected;

                    if (selected)
                        holder.ImageView.SetColorFilter(mColorFilter);
                    else
                        holder.ImageView.SetColorFilter(null);
                }
                else
                {
                    holder.ImageView.SetColorFilter(null);
                    holder.CheckedView.Visibility = ViewStates.Gone;
                }

                if (image.IsLocal && image.UploadStatus == __UPLOAD_STATE_UPLOADING)
                {
                    holder.UploadTextView.Visibility = ViewStates.Visible;
                    holder.ImageView.SetColorFilter(mColorFilter);
                    holder.UploadTextView.Text = "上传中......";
                }
                else if (image.IsLocal && image.UploadStatus == __UPLOAD_STATE_WAIT)
                {
                    holder.UploadTextView.Visibility = ViewStates.Visible;
                    holder.ImageView.SetColorFilter(mColorFilter);
                    holder.UploadTextView.Text = "等待上传......";
                }
                else
                {
                    holder.UploadTextView.Visibility = ViewStates.Gone;
                    // A picture that is neither waiting nor uploading loses its tint outside
                    // selection mode; in selection mode the tint set by the check stays.
                    if (!IsSelecting) holder.ImageView.SetColorFilter(null);
                }

                // The cover label is hidden in selection mode so it does not crowd the check box.
                if (image.IsDefault && !IsSelecting) holder.DefaultImageTextView.Visibility = ViewStates.Visible;
                else holder.DefaultImageTextView.Visibility = ViewStates.Gone;
            }

            /// <summary>
            /// Reloads the images of the cells on screen after each scroll-state change: full loads
            /// when not scrolling, memory cache only while scrolling, with the extra trailing cell
            /// kept hidden.
            /// </summary>
            public override void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
            {
                base.OnScrollStateChanged(state, firstVisibleItemIndex, lastVisibileItemIndex);

                foreach (var holder in GetViewHolders(firstVisibleItemIndex, lastVisibileItemIndex))
                {
                    // AdapterPosition can lie outside the data, as for the extra trailing cell, so
                    // it is range-checked before use.
                    var position = holder.AdapterPosition;

                    if (position < 0 || position >= DataSource.Count)
                    {
                        holder.ItemView.Visibility = ViewStates.Gone;
                        continue;
                    }
                    holder.ItemView.Visibility = ViewStates.Visible;

                    var image = DataSource[position];
                    if (!IsScrolling)
                    {
                        if (image.IsLocal)
                            ImageLoader.Local(holder.ImageView, image.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE);
                        else
                            ImageLoader.Remote(holder.ImageView, image.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE);
                    }
                    else
                    {
                        if (image.IsLocal)
                            ImageLoader.Memory(holder.ImageView, image.ImageUrl);
                        else
                            ImageLoader.Memory(holder.ImageView,
                                ImageLoader.ParseImageUrl(image.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE));
                    }

                }
            }


            /// <summary>
            /// Long presses are on for every cell, which BindViewEvents needs for its long-press
            /// menu and selection toggle.
            /// </summary>
            protected override bool IsItemLongClickEnabled(int viewType)
            {
                return true;
            }


            public class ViewHolder : global::Android.Support.V7.Widget.RecyclerView.ViewHolder
            {
                [View(Resource.Id.mImageView)]
                public ImageView ImageView { get; private set; }
                [View(Resource.Id.mCheckedView)]
                public global::Android.Widget.CheckedTextView CheckedView { get; private set; }
                [View(Resource.Id.mUploadTextView)]
                public TextView UploadTextView { get; private set; }
                [View(Resource.Id.mImageFrame)]
                public FrameLayout ImageFrame { get; private set; }
                [View(Resource.Id.mDefaultImageTextView)]
                public TextView DefaultImageTextView { get; private set; }

                /// <summary>
                /// ViewBinder fills the properties marked with the View attribute from itemView.
                /// </summary>
                public ViewHolder(View itemView, int viewType)
                    : base(itemView)
                {
                    ViewBinder.Bind(itemView, this);
                }
            }
        }
    }
}
