/*
 * A ListView with a footer that drives paging. The Scroll handler sets mCanLoadMore once the last
 * item is in view. ScrollStateChanged then raises MoreLoading when scrolling goes idle with that
 * flag set, more data expected, no error and no load running. The owner reports back through
 * NotifyLoadCompleted, which updates HasMore, the error state and the footer. After a failed
 * footer load, the footer becomes a tap target that raises ErrorRetry. An adapter that implements
 * IScrollObserver also receives scroll-state callbacks.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Android.App.Adapter;

namespace Helper.Mobile.Android.App.Widget
{
	public class LoadMoreListView : ListView
	{
		/// <summary>
		/// Footer texts for loading, for no more data and for a failed load that can be retried.
		/// </summary>
		private const string TEXT_MORE = "正在加载更多……";
		private const string TEXT_NO_MORE = "没有更多了";
		private const string TEXT_ERROR = "加载失败，点击重试";

		[ViewAttribute(Resource.Id.prefrence_load_progress_bar_id)]
		private ProgressBar mProgress;
		[ViewAttribute(Resource.Id.prefrence_load_textview)]
		private TextView mTextView;
		private View mViewLoading;

		/// <summary>
		/// Set by a failed NotifyLoadCompleted; it blocks automatic loading until a call reports
		/// success.
		/// </summary>
		private bool mHasError;
		private bool mCanLoadMore;
		/// <summary>
		/// Set on the first Scroll event that has an adapter; NotifyLoadCompleted resets it to
		/// whether the finished load came from the footer.
		/// </summary>
		private bool mIsScolled;

		private IScrollObserver mScrollObserver;

		protected LoadMoreListView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public LoadMoreListView (Context context) : this (context, null)
		{
		}

		// The base's two-argument constructor keeps the theme's list view style, which 0 would drop.
		public LoadMoreListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			InitView ();
		}

		public LoadMoreListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			InitView ();
		}

		private void InitView ()
		{
			// The footer is inflated without a parent and added hidden; only Scroll or
			// NotifyLoadCompleted show it.
			mViewLoading = LayoutInflater.From (Context).Inflate (Resource.Layout.app_load_more, null);
			ViewBinder.Bind (mViewLoading, this);
			AddFooterView (mViewLoading);
			mViewLoading.Visibility = ViewStates.Gone;
			SetFooterDividersEnabled (false);

			ScrollStateChanged += (o, e) => {
				// HeaderViewsCount is subtracted so the positions count from the first adapter
				// item rather than from the headers.
				mScrollObserver?.OnScrollStateChanged ((int)e.ScrollState, FirstVisiblePosition - HeaderViewsCount, LastVisiblePosition- HeaderViewsCount);

				//滑动到底部，加载数据
				if (e.ScrollState == ScrollState.Idle && MoreLoading != null && mCanLoadMore && !IsMoreLoading && HasMore && !mHasError) {
					//防止加载更多未停止，已触发下一次加载数据
					mCanLoadMore = false;
					IsMoreLoading = true;
					mProgress.Visibility = ViewStates.Visible;
					mTextView.Text = TEXT_MORE;
					MoreLoading (this, EventArgs.Empty);
				}
			};

			Scroll += (o, e) => {
				if (!mIsScolled && Adapter != null) {
					// On the first scroll, the footer is shown only while the last visible
					// position is before the adapter's last item.
					mViewLoading.Visibility = LastVisiblePosition < Adapter.Count - 1 ? ViewStates.Visible : ViewStates.Gone;
					mIsScolled = true;
				}
				if (IsMoreLoading || !HasMore || mHasError)
					return;
				// The bottom is reached when first plus visible reaches the total; for example,
				// first 15 and visible 5 with a total of 20.
				if (e.TotalItemCount > 0 && Adapter != null && Adapter.Count > 0 && e.FirstVisibleItem + e.VisibleItemCount >= e.TotalItemCount) {
					mCanLoadMore = true;
				}
			};
		}
		/// <summary>
		/// 通知加载结果
		/// </summary>
		/// <param name="hasMore">是否还有更多</param>
		/// <param name="success">是否加载成功.</param>
		public void NotifyLoadCompleted (bool hasMore, bool success = true)
		{
			// This is read before the reset because it decides between the retry footer and hiding
			// the footer.
			bool isFromMore = IsMoreLoading;
			IsMoreLoading = false;
			mCanLoadMore = false;
			HasMore = hasMore;
			mHasError = !success;
			// The handler is always removed first, so it is attached at most once even when the
			// branch below adds it again.
			mViewLoading.Click -= OnErroRetryClick;
			if (mHasError) {
				if (isFromMore) {
					mViewLoading.Visibility = ViewStates.Visible;
					mProgress.Visibility = ViewStates.Gone;
					mTextView.Text = TEXT_ERROR;
					mViewLoading.Click += OnErroRetryClick;
				} else {
					mViewLoading.Visibility = ViewStates.Gone;
				}
			} else {
				mViewLoading.Visibility = mIsScolled && LastVisiblePosition < Adapter.Count - 1 ? ViewStates.Visible : ViewStates.Gone;
				if (HasMore) {
					mProgress.Visibility = ViewStates.Visible;
					mTextView.Text = TEXT_MORE;
				} else {
					mProgress.Visibility = ViewStates.Gone;
					mTextView.Text = TEXT_NO_MORE;
				}
			}
			// After a load that did not come from the footer, mIsScolled is false, so the next
			// Scroll decides footer visibility again.
			mIsScolled = isFromMore;
		}

		private void OnErroRetryClick (object sender, EventArgs e)
		{
			// A second tap during the retry starts nothing; a failed retry adds the handler back.
			mViewLoading.Click -= OnErroRetryClick;
			mCanLoadMore = false;
			IsMoreLoading = true;
			mProgress.Visibility = ViewStates.Visible;
			mTextView.Text = TEXT_MORE;

			ErrorRetry?.Invoke (this, e);
		}

		public override IListAdapter Adapter {
			get {
				return base.Adapter;
			}
			set {
				// An adapter that does not implement IScrollObserver sets the observer to null.
				mScrollObserver = value as IScrollObserver;
				base.Adapter = value;
			}
		}

		/// <summary>
		/// “加载更多”出发的加载方法
		/// </summary>
		public event EventHandler MoreLoading;

		public event EventHandler ErrorRetry;

		public bool HasMore {
			get;private set;
		}

		public bool IsMoreLoading {
			get;private set;
		}
	}
}
