/*
 * Extends RecyclerViewEx with a load-more footer. AdapterX adds one extra item at the end, drawn
 * by a LoadMoreViewHolder, and a scroll listener raises MoreLoading when that footer becomes the
 * last visible item of a list longer than the screen. IsMoreLoading blocks repeated triggers until
 * the owner calls NotifyLoadCompleted. That call records whether more data exists and whether the
 * load failed, and switches the footer between its loading, error and no-more states. After a
 * failed load more the footer becomes a retry button that raises LoadMoreErrorRetry.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.ViewBind;
using Android.Support.V7.Widget;

namespace Helper.Mobile.Android.App.Widget
{
	public class RecyclerViewX : RecyclerViewEx
	{
		private const int VIEW_TYPE_NORMAL = 0;
		private const int VIEW_TYPE_MORE_LOADING = 1;

		private const string TEXT_MORE = "正在加载更多……";
		private const string TEXT_NO_MORE = "没有更多了";
		private const string TEXT_MORE_ERROR = "加载失败，点击重试";

		public RecyclerViewX(Context context)
			: this(context, null)
		{

		}

		public RecyclerViewX(Context context, IAttributeSet attrs)
			: this(context, attrs, 0)
		{

		}

		public RecyclerViewX(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			InitView();
		}

		protected RecyclerViewX(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{

		}

		private void InitView()
		{
			// Runs on every scroll callback: the first branch triggers a load more, and the second
			// only prepares the footer to be shown.
			AddOnScrollListener(new OnScroll(() =>
			{
				var manager = this.GetLayoutManager();
				if (manager == null) { return; }

				var lastVisibleItemPosition = GetLastVisibleItemPosition();
				var childCount = manager.ChildCount;
				var itemCount = manager.ItemCount;
				var adapter = this.GetAdapter() as IAdapterX;

				// Fires when no load is running, more data exists, no error is pending, the footer
				// at index itemCount - 1 is the last visible item and not all items fit on screen,
				// e.g. 11 items with the last visible at 10 gives 11 - 10 - 1 = 0.
				if (!IsMoreLoading && HasMore && !mHasError && itemCount - lastVisibleItemPosition - 1 == 0 && itemCount > childCount)
				{
					if (adapter != null && adapter.LoadMoreViewHolder != null)
					{
						adapter.LoadMoreViewHolder.OnLoading();
					}

					// Set before the event is raised so that a further scroll during the load does
					// not fire it again.
					IsMoreLoading = true;
					if (MoreLoading != null)
					{
						MoreLoading(this, EventArgs.Empty);
					}
				}
				else if (!mIsScrolled && !IsMoreLoading && !mHasError && adapter != null && lastVisibleItemPosition < itemCount - 1)
				{
					// On the first scroll that does not reach the end, the footer settings are set
					// so that a footer created later is visible and shows the current HasMore
					// state; mIsScrolled limits this to once per load.
					mIsScrolled = true;
					var settings = adapter as ILoadMoreSettings;
					if (settings == null)
					{
						return;
					}

					settings.Visibility = ViewStates.Visible;
					settings.HasMore = HasMore;
				}
			}));
		}

		private class OnScroll : global::Android.Support.V7.Widget.RecyclerView.OnScrollListener
		{
			private Action _callback;

			public OnScroll(Action callback)
			{
				_callback = callback;
			}

			public override void OnScrolled(global::Android.Support.V7.Widget.RecyclerView recyclerView, int dx, int dy)
			{
				base.OnScrolled(recyclerView, dx, dy);
				if (_callback != null)
				{
					_callback();
				}
			}
		}

		/// <summary>
		/// True from a triggered or retried load more until NotifyLoadCompleted is called.
		/// </summary>
		public bool IsMoreLoading { get; private set; }
		public bool HasMore { get; private set; }

		/// <summary>
		/// Set by a failed NotifyLoadCompleted, and it blocks automatic loading until a later load
		/// completes successfully.
		/// </summary>
		bool mHasError;
		bool mIsScrolled;

		public event EventHandler MoreLoading;
		public event EventHandler LoadMoreErrorRetry;

		public override void SetAdapter(global::Android.Support.V7.Widget.RecyclerView.Adapter adapter)
		{
			// The load-more logic reaches the footer through IAdapterX, so any other adapter is
			// refused.
			if (!(adapter is IAdapterX))
			{
				throw new NotImplementedException("adpter must be implement IAdapterX");
			}

			base.SetAdapter(adapter);
		}

		public override void SwapAdapter(global::Android.Support.V7.Widget.RecyclerView.Adapter adapter, bool removeAndRecycleExistingViews)
		{
			if (!(adapter is IAdapterX))
			{
				throw new NotImplementedException("adpter must be implement IAdapterX");
			}

			base.SwapAdapter(adapter, removeAndRecycleExistingViews);
		}

		public void NotifyLoadCompleted(bool hasMore, bool isSuccess = true)
		{
			// Whether a load more was running decides below whether the footer shows the error.
			var wasLoading = this.IsMoreLoading;

			this.IsMoreLoading = false;
			this.mIsScrolled = false;
			this.HasMore = hasMore;
			this.mHasError = !isSuccess;

			var adapter = this.GetAdapter() as IAdapterX;
			if (adapter == null || adapter.LoadMoreViewHolder == null) { return; }

			// Detaching the handler first keeps the retry handler attached at most once, however
			// many failures arrive.
			adapter.LoadMoreViewHolder.ItemView.Click -= OnLoadMoreErrorRetryClick;

			if (!isSuccess)
			{
				// Only a failed load more shows the retry footer; a failed full load hides the
				// footer.
				if (wasLoading)
				{
					adapter.LoadMoreViewHolder.ItemView.Visibility = ViewStates.Visible;
					adapter.LoadMoreViewHolder.OnError();
					adapter.LoadMoreViewHolder.ItemView.Click += OnLoadMoreErrorRetryClick;
				}
				else
				{
					adapter.LoadMoreViewHolder.ItemView.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				// After a success the footer shows if this was a load more, or if the list does
				// not end on screen.
				if (wasLoading || this.GetLastVisibleItemPosition() < adapter.ItemCount - 1)
				{
					adapter.LoadMoreViewHolder.ItemView.Visibility = ViewStates.Visible;
				}
				else
				{
					adapter.LoadMoreViewHolder.ItemView.Visibility = ViewStates.Gone;
				}

				if (HasMore)
				{
					adapter.LoadMoreViewHolder.OnLoading();
				}
				else
				{
					adapter.LoadMoreViewHolder.OnNoMoreData();
				}
			}
		}

		private void OnLoadMoreErrorRetryClick(object sender, EventArgs e)
		{
			// The footer takes no second tap while the retry runs; a failed retry attaches it again.
			((View)sender).Click -= OnLoadMoreErrorRetryClick;
			var adapter = this.GetAdapter() as IAdapterX;
			if (adapter != null && adapter.LoadMoreViewHolder != null)
			{
				adapter.LoadMoreViewHolder.OnLoading();
			}

			IsMoreLoading = true;

			if (LoadMoreErrorRetry != null)
			{
				LoadMoreErrorRetry(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The footer used by every AdapterX; its fields are filled by ViewBinder.Bind in
		/// OnCreateViewHolder.
		/// </summary>
		private sealed class DefaultLoadMoreViewHolder : LoadMoreViewHolder
		{
			[View(Resource.Id.progress)]
			ProgressBar Progress;
			[View(Resource.Id.text_tip)]
			TextView TextView;

			public DefaultLoadMoreViewHolder(View itemView)
				: base(itemView)
			{

			}

			public override void OnLoading()
			{
				Progress.Visibility = ViewStates.Visible;
				TextView.Text = TEXT_MORE;
			}

			public override void OnError()
			{
				Progress.Visibility = ViewStates.Gone;
				TextView.Text = TEXT_MORE_ERROR;
			}

			public override void OnNoMoreData()
			{
				Progress.Visibility = ViewStates.Gone;
				TextView.Text = TEXT_NO_MORE;
			}
		}

		/// <summary>
		/// 开放<see cref="RecyclerView.Adapter"/>更多的接口
		/// </summary>
		public abstract class AdapterX<T, V> : SupperAdapter<T, V>, RecyclerViewX.IAdapterX, ILoadMoreSettings
			where V : global::Android.Support.V7.Widget.RecyclerView.ViewHolder
		{
			LoadMoreViewHolder _loadMoreHolder;

			#region IAdapterX

			public virtual LoadMoreViewHolder LoadMoreViewHolder
			{
				get { return this._loadMoreHolder; }
			}

			#endregion

			#region ILoadMoreAdapter

			/// <summary>
			/// One more than the data count, because the last position is always the footer.
			/// </summary>
			public override int ItemCount
			{
				get { return base.ItemCount + 1; }
			}

			ViewStates ILoadMoreSettings.Visibility { get; set; }
			bool ILoadMoreSettings.HasMore { get; set; }

			public override void OnBindViewHolder(global::Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
			{
				// The footer needs no binding, and with an empty data source no row is bound.
				if(holder.ItemViewType == VIEW_TYPE_MORE_LOADING || base.ItemCount == 0)
				{
					return;
				}

				OnBindHolder((V)holder, position);
			}

			public override global::Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				if (viewType == VIEW_TYPE_MORE_LOADING)
				{
					View itemView = LayoutInflater.From(Context).Inflate(Resource.Layout.loading_more, parent, false);

					var holder = new DefaultLoadMoreViewHolder(itemView) ;
					ViewBinder.Bind(itemView, holder);
					// The newest footer holder is kept so NotifyLoadCompleted and the scroll
					// listener can reach it. The stored settings are applied to it because it may
					// be created after they were set.
					_loadMoreHolder = holder;
					var settings =  (ILoadMoreSettings)this;
					_loadMoreHolder.ItemView.Visibility = settings.Visibility;

					if (settings.HasMore)
					{
						_loadMoreHolder.OnLoading();
					}
					else
					{
						_loadMoreHolder.OnNoMoreData();
					}

					return holder;
				}

				View view = LayoutInflater.From(Context).Inflate(GetLayoutId(viewType), parent, false);

				V viewHolder = OnCreateHolder(view, viewType);
				ViewBinder.Bind(view, viewHolder);

				this.CacheHolder(viewHolder);
				this.BindItemEvent(viewHolder, viewType);

				OnItemViewCreated(viewHolder);
				return viewHolder;
			}

			protected abstract V OnCreateHolder(View itemView, int viewType);

			public override int GetItemViewType(int position)
			{
				// With 10 tasks, ItemCount is 11 and position 10 is the footer.
				if (position == ItemCount - 1)
				{
					return VIEW_TYPE_MORE_LOADING;
				}

				return VIEW_TYPE_NORMAL;
			}

			protected abstract int GetLayoutId(int viewType);

			protected virtual void OnItemViewCreated(V holder)
			{

			}

			protected abstract void OnBindHolder(V holder, int position);

			#endregion

			/// <summary>
			/// The footer starts hidden until the first scroll or NotifyLoadCompleted shows it.
			/// </summary>
			protected AdapterX(Context context, IList<T> datasource)
				: base(context, datasource)
			{
				((ILoadMoreSettings)this).Visibility = ViewStates.Gone;
			}
		}

		public interface IAdapterX
		{
			LoadMoreViewHolder LoadMoreViewHolder { get; }

			int ItemCount { get; }
		}

		/// <summary>
		/// The footer states that RecyclerViewX switches between: loading, error with retry, and no
		/// more data.
		/// </summary>
		public abstract class LoadMoreViewHolder : global::Android.Support.V7.Widget.RecyclerView.ViewHolder
		{
			public abstract void OnLoading();

			public abstract void OnError();

			public abstract void OnNoMoreData();

			protected LoadMoreViewHolder(View itemView) : base(itemView)
			{
			}
		}
	}
}
