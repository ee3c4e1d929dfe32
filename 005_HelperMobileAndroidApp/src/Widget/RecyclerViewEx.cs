/*
 * Extends the support RecyclerView so it can read the first and last visible item positions for
 * linear, grid and staggered grid layouts. It forwards each scroll state change, with that
 * position range, to the adapter when the adapter implements IScrollObserver. The observer is
 * picked up in SetAdapter and SwapAdapter, so an adapter without the interface gets no callback.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Adapter;
using Android.Util;

namespace Helper.Mobile.Android.App.Widget
{
	public class RecyclerViewEx : global::Android.Support.V7.Widget.RecyclerView
	{
		/// <summary>
		/// Set from the adapter in SetAdapter and SwapAdapter; it is null when the adapter is not
		/// an IScrollObserver.
		/// </summary>
		IScrollObserver mScrollObserver;

		/// <summary>
		/// Reused buffers for the per-span positions of a staggered grid, sized to the span count
		/// on first use.
		/// </summary>
		int[] mLastScrollPositions;
		int[] mFirstScrollPositions;

		public RecyclerViewEx(Context context)
			: this(context, null)
		{

		}

		public RecyclerViewEx(Context context, IAttributeSet attrs)
			: this(context, attrs, 0)
		{

		}

		public RecyclerViewEx(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{

		}

		protected RecyclerViewEx(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{

		}

		public override void OnScrollStateChanged(int state)
		{
			base.OnScrollStateChanged(state);

			if (mScrollObserver != null)
			{
				mScrollObserver.OnScrollStateChanged(state, GetFirstVisibleItemPosition(), GetLastVisibleItemPosition());
			}
		}

		public virtual int GetLastVisibleItemPosition()
		{
			var manager = this.GetLayoutManager();
			// Grid is tested before linear, and any other manager is cast to
			// StaggeredGridLayoutManager, a cast that throws for other types.
			if (manager is global::Android.Support.V7.Widget.GridLayoutManager)
			{
				return ((global::Android.Support.V7.Widget.GridLayoutManager)manager).FindLastVisibleItemPosition();
			}
			else if (manager is global::Android.Support.V7.Widget.LinearLayoutManager)
			{
				return ((global::Android.Support.V7.Widget.LinearLayoutManager)manager).FindLastVisibleItemPosition();
			}
			else
			{
				var staggeredManager = ((global::Android.Support.V7.Widget.StaggeredGridLayoutManager)manager);
				if (mLastScrollPositions == null)
				{
					mLastScrollPositions = new int[staggeredManager.SpanCount];
				}

				mLastScrollPositions = staggeredManager.FindLastVisibleItemPositions(mLastScrollPositions);
				// A staggered grid reports one last position per span, and the largest is taken as
				// the last visible item, e.g. spans ending at 14 and 15 give 15.
				return mLastScrollPositions.Max();
			}
		}

		public virtual int GetFirstVisibleItemPosition()
		{
			var manager = this.GetLayoutManager();
			if (manager is global::Android.Support.V7.Widget.GridLayoutManager)
			{
				return ((global::Android.Support.V7.Widget.GridLayoutManager)manager).FindFirstVisibleItemPosition();
			}
			else if (manager is global::Android.Support.V7.Widget.LinearLayoutManager)
			{
				return ((global::Android.Support.V7.Widget.LinearLayoutManager)manager).FindFirstVisibleItemPosition();
			}
			else
			{
				var staggeredManager = ((global::Android.Support.V7.Widget.StaggeredGridLayoutManager)manager);
				if (mFirstScrollPositions == null)
				{
					mFirstScrollPositions = new int[staggeredManager.SpanCount];
				}

				mFirstScrollPositions = staggeredManager.FindFirstVisibleItemPositions(mLastScrollPositions);
				// The smallest per-span first position is taken as the first visible item.
				return mFirstScrollPositions.Min();
			}
		}

		public override void SetAdapter(global::Android.Support.V7.Widget.RecyclerView.Adapter adapter)
		{
			base.SetAdapter(adapter);
			mScrollObserver = adapter as IScrollObserver;
		}

		public override void SwapAdapter(global::Android.Support.V7.Widget.RecyclerView.Adapter adapter, bool removeAndRecycleExistingViews)
		{
			base.SwapAdapter(adapter, removeAndRecycleExistingViews);
			mScrollObserver = adapter as IScrollObserver;
		}
	}
}
