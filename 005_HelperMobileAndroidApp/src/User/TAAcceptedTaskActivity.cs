/*
 * Shows a paged list of the tasks a given user accepted, ten rows per request, with a check box
 * that limits the list to successful ones. Start packs the user id and two counts into the intent,
 * and OnActivityCreated reads them back, builds the adapter over the shared mTasks list and runs
 * the first load. FetchTask posts the request and handles the reply on the UI thread. A first
 * load, a retry or a filter change replaces mTasks, while a load more appends to it; either way it
 * then tells RecyclerViewX whether more rows remain. The nested Adapter binds each task row and
 * holds back network image loads until scrolling stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Android.Widget;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Views;
using Android.Util;
using Helper.Mobile.Image;
using Android.Views.InputMethods;

namespace Helper.Mobile.Android.App.User
{
	[Activity(Label = "TA接的订单", ScreenOrientation = ScreenOrientation.Portrait)]
	[ContentView(Resource.Layout.activity_taacceptedtask)]
	public class TAAcceptedTaskActivity : BaseActivity
	{
		/// <summary>
		/// Page size: each request asks for at most this many rows, and the page index is turned
		/// into a row offset with it.
		/// </summary>
		private const int __MAX_ROW_NUM = 10;

		[View(Resource.Id.list_TaskApply)]
		RecyclerViewX mListView;
		[View(Resource.Id.view_loading)]
		View mLoadingView;
		[View(Resource.Id.text_empty)]
		TextView mEmptyView;
		[View(Resource.Id.errorView)]
		ErrorView mErrorView;

		[View(Resource.Id.text_acceptedNum)]
		TextView mTvAcceptedNum;
		[View(Resource.Id.text_acceptedSuccNum)]
		TextView mTvAcceptedSuccNum;
		[View(Resource.Id.checkbox_SuccessOnly)]
		CheckBox mCbSuccessOnly;


		/// <summary>
		/// The user whose accepted tasks are listed; it is sent with every request and compared
		/// with each task's accepter to show the accepted tag.
		/// </summary>
		Guid mUserId;

		/// <summary>
		/// A 1-based page number: a full load resets it to 1, and the MoreLoading handler raises it
		/// by one before each load-more request.
		/// </summary>
		int mPageIndex = 1;
		Adapter mAdapter;
		/// <summary>
		/// Shared with the adapter as its data source, so it is changed in place and never
		/// replaced.
		/// </summary>
		List<TAAcceptedTask> mTasks;

		/// <summary>
		/// The extra keys written here are the ones OnActivityCreated reads back; the two counts
		/// are only shown as text and are not checked against the list.
		/// </summary>
		public static void Start(Context context, Guid userId, int totalNum, int succNum)
		{
			var intent = new Intent(context, typeof(TAAcceptedTaskActivity));
			intent.PutExtra("extra.id", userId.ToString());
			intent.PutExtra("extra.value", totalNum);
			intent.PutExtra("extra.value.1", succNum);
			context.StartActivity(intent);
		}

		protected override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);

			// The user id travels through the intent as a string and is turned back into a Guid
			// here.
			mUserId = DataConverter.ToGuid(this.Intent.GetStringExtra("extra.id"));

			mTvAcceptedNum.Text = string.Format("接单数：{0}", Intent.GetIntExtra("extra.value", 0));
			mTvAcceptedSuccNum.Text = string.Format("成交量：{0}", Intent.GetIntExtra("extra.value.1", 0));

			mTasks = new List<TAAcceptedTask>();
			// The adapter holds this same list instance, so later Clear and AddRange calls appear
			// once a notify call follows them.
			mAdapter = new Adapter(this, mTasks, mUserId);

			mListView.SetLayoutManager(new global::Android.Support.V7.Widget.LinearLayoutManager(this));
			mListView.AddItemDecoration(new DividerDecoration(this) {
				DividerHeight = AppUtils.ToPixels(this, 16),
				DividerColor = Resources.GetColor(Resource.Color.white_f0f0f0)
			});
			mListView.SetAdapter(mAdapter);

			BindViewEvents();
			FetchTask(LoadAction.Loading);
		}

		private void FetchTask(LoadAction action)
		{
			mErrorView.Visibility = ViewStates.Gone;
			mEmptyView.Visibility = ViewStates.Gone;

			// A full load starts again from page 1 and hides the list behind the loading view; a
			// load more keeps the list visible and uses the page index already raised by the
			// MoreLoading handler.
			if (action == LoadAction.Loading)
			{
				mPageIndex = 1;
				mLoadingView.Visibility = ViewStates.Visible;
				mListView.Visibility = ViewStates.Gone;
			}

			// The filter is captured now so the reply can be matched against the check box state
			// when it arrives.
			var successOnly = mCbSuccessOnly.Checked;
			new AcceptedTaskRequest(Constants.SERVER_USER_TA_TASK_ACCEPTED)
			{
				// Rows are requested by offset: page 3 gives StartRowIndex (3 - 1) * 10 = 20, so
				// rows 20 to 29.
				UserId = mUserId,
				IsSuccessOnly = successOnly,
				StartRowIndex = (mPageIndex - 1) * __MAX_ROW_NUM,
				MaxRowNum = __MAX_ROW_NUM
			}.PostAsync(r =>
			{
				RunOnUiThread(() =>
				{
					// A reply for the filter the user has since changed is dropped; the load the
					// change started brings the rows.
					if (successOnly != mCbSuccessOnly.Checked) return;

					mLoadingView.Visibility = ViewStates.Gone;

					if (!r.IsSuccess)
					{
						// A failed full load shows the error view with its retry button. A failed
						// load more leaves the rows in place, keeps hasMore true and marks the
						// footer as failed so that a tap on it retries.
						switch (action)
						{
							case LoadAction.Loading:
								{
									mErrorView.Visibility = ViewStates.Visible;
									mErrorView.Text = r.ErrorMessage;
									break;
								}
							case LoadAction.LoadMore:
								{
									mListView.NotifyLoadCompleted(true, false);
									Toast.Show(this, r.ErrorMessage);
									break;
								}
							default:
								{
									Toast.Show(this, r.ErrorMessage);
									break;
								}
						}

						return;
					}

					var data = r.ToObject<List<TAAcceptedTask>>();

					// Any action other than a load more replaces the whole list. A load more
					// appends and notifies only the new range starting at the old count, e.g. 10
					// rows plus 10 new ones inserts at positions 10 to 19.
					if (action != LoadAction.LoadMore)
					{
						mTasks.Clear();
						mTasks.AddRange(data);
						mAdapter.NotifyDataSetChanged();
					}
					else
					{
						var offset = mTasks.Count;
						mTasks.AddRange(data);
						mAdapter.NotifyItemRangeInserted(offset, data.Count);
					}

					// More rows remain while fewer are held than the server reports in total: 20
					// of 25 gives true, and 25 of 25 gives false.
					mListView.NotifyLoadCompleted(mTasks.Count < r.TotalRowCount);

					// The empty text depends on the whole list, not only on this reply.
					mEmptyView.Visibility = mTasks.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
					mListView.Visibility = ViewStates.Visible;
				});
			});
		}

		private void BindViewEvents()
		{
			mAdapter.ItemClick += (o, e) =>
			{
				// Opens the task detail on its accepter tab; e.Position indexes mTasks directly.
				Tasks.TaskDetailActivity.Start(this, mTasks[e.Position].Id, Helper.Mobile.Android.App.Tasks.TaskDetailActivity.TabIndex.Accepter);
			};

			mListView.MoreLoading += (a, b) =>
			{
				// The page is raised here, before the request, so a retry after a failed load more
				// asks for the same raised page without raising it again.
				mPageIndex++;
				FetchTask(LoadAction.LoadMore);
			};

			mListView.LoadMoreErrorRetry += (a, b) =>
			{
				FetchTask(LoadAction.LoadMore);
			};

			mErrorView.RetryClick += (a, b) =>
			{
				FetchTask(LoadAction.Loading);
			};

			// A filter change reloads from page 1, and FetchTask drops any reply still pending for
			// the old filter.
			mCbSuccessOnly.CheckedChange += (a, b) =>
			{
				FetchTask(LoadAction.Loading);
			};
		}

		/// <summary>
		/// Binds a task row and holds back remote image loads while the list scrolls.
		/// </summary>
		class Adapter : RecyclerViewX.AdapterX<TAAcceptedTask, Adapter.ViewHolder>
		{
			private Bitmap mUserDefaultImage;

			private Guid mUserId;

			public Adapter(Context context, IList<TAAcceptedTask> datasource, Guid userId)
				: base(context, datasource)
			{
				// Decoded once and reused as the placeholder for every row whose avatar is not in
				// the cache.
				mUserDefaultImage = BitmapFactory.DecodeResource(Context.Resources, Resource.Mipmap.ic_default_head);

				mUserId = userId;
			}

			protected override int GetLayoutId(int viewType)
			{
				return Resource.Layout.taacceptedtask_item;
			}

			protected override ViewHolder OnCreateHolder(View itemView, int viewType)
			{
				return new ViewHolder(itemView);
			}

			/// <summary>
			/// The click handlers read holder.AdapterPosition at click time, so a recycled holder
			/// opens the user of the row it shows at that moment.
			/// </summary>
			protected override void OnItemViewCreated(ViewHolder holder)
			{
				holder.UserImage.Click += (a, b) =>
				{
					UserDetailActivity.Start(Context, DataSource[holder.AdapterPosition].UserId, false, false, null);
				};

				holder.UserNickName.Click += (a, b) =>
				{
					UserDetailActivity.Start(Context, DataSource[holder.AdapterPosition].UserId, false, false, null);
				};

				holder.AccepterName.Click += (a, b) =>
				{
					var task = DataSource[holder.AdapterPosition];
					// The accepter name opens a profile only when the task is assigned and has an
					// accepter id.
					if (task.AccepterId != null && task.IsAssigned)
					{
						UserDetailActivity.Start(Context, task.AccepterId.Value, false, false, null);
					}
				};
			}

			protected override void OnBindHolder(ViewHolder holder, int position)
			{
				var task = DataSource[holder.AdapterPosition];

				holder.UserNickName.Text = task.UserNickName;
				holder.Title.Text = task.Title;
				holder.Content.Text = task.Content;
				holder.Time.Text = task.DateCreated.TextSinceNow();
				holder.Images.BindImages(task.Images);

				// While the list is idle, the avatar and task images load through ImageLoader.
				// While it scrolls, only the bitmap cache is consulted, so no download starts
				// until OnScrollStateChanged sees the list stop.
				if (!IsScrolling)
				{
					ImageLoader.Remote(holder.UserImage, task.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE, null);
					holder.Images.LoadImages();
				}
				else
				{
					//Load from cache only //仅从缓存加载
					if (task.UserImageUrl.IsNullOrBlank())
					{
						holder.UserImage.SetImageBitmap(this.mUserDefaultImage);
					}
					else
					{
						var url = ImageLoader.ParseImageUrl(task.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
						var bitmap = BitmapCache.Instance.Get(url);
						// The tag holds the URL only when a cached bitmap is shown, and an empty
						// string when the placeholder is used.
						holder.UserImage.SetTag(global::Helper.Mobile.Android.App.Resource.Id.holder_image, bitmap == null ? "" : url);
						holder.UserImage.SetImageBitmap(bitmap == null ? this.mUserDefaultImage : bitmap);
					}
				}

				if (task.IsAssigned)
				{
					holder.AccepterName.Text = task.AccepterViewText;
					holder.AccepterName.Visibility = ViewStates.Visible;
					holder.RemainTime.Visibility = ViewStates.Gone;
					// The accepted tag shows only when the accepter is the user this list belongs
					// to; a null AccepterId never matches.
					holder.TagAccepted.Visibility = task.AccepterId == mUserId ? ViewStates.Visible : ViewStates.Gone;
				}
				else
				{
					holder.AccepterName.Visibility = ViewStates.Gone;
					holder.RemainTime.Visibility = ViewStates.Visible;
					holder.RemainTime.Text = task.RemainTimeText;
					holder.TagAccepted.Visibility = ViewStates.Gone;
				}
			}

			public override void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
			{
				base.OnScrollStateChanged(state, firstVisibleItemIndex, lastVisibileItemIndex);

				if (!IsScrolling)
				{
					// When scrolling stops, the visible holders get the remote loads that
					// OnBindHolder skipped.
					foreach (var holder in GetViewHolders(firstVisibleItemIndex, lastVisibileItemIndex))
					{
						// A holder waiting for a data update has no position (-1) and is bound
						// again once laid out.
						if (holder.AdapterPosition < 0) continue;
						var task = DataSource[holder.AdapterPosition];
						ImageLoader.Remote(holder.UserImage, task.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE, null);
						holder.Images.LoadImages();
					}
				}
			}

			public class ViewHolder : global::Android.Support.V7.Widget.RecyclerView.ViewHolder
			{
				[View(Resource.Id.image_userImage)]
				public ImageView UserImage { get; set; }
				[View(Resource.Id.text_userNickName)]
				public TextView UserNickName { get; set; }
				[View(Resource.Id.text_title)]
				public TextView Title { get; set; }
				[View(Resource.Id.text_content)]
				public TextView Content { get; set; }
				[View(Resource.Id.text_time)]
				public TextView Time { get; set; }
				[View(Resource.Id.text_remainTime)]
				public TextView RemainTime { get; set; }
				[View(Resource.Id.text_accepterName)]
				public TextView AccepterName { get; set; }
				[View(Resource.Id.layout_images)]
				public ImageGrid Images { get; set; }
				[View(Resource.Id.text_tagAccepted)]
				public TagView TagAccepted { get; set; }

				public ViewHolder(View itemView) : base(itemView)
				{
				}
			}
		}
	}
}
