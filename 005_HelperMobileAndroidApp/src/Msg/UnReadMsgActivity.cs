using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Message;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Msg
{
	/// <summary>
	/// The unread task messages of one kind: which are unread comes from the local table, their text from
	/// the service's task messages.
	/// </summary>
	[Activity(Label = "未读消息", ScreenOrientation = ScreenOrientation.Portrait)]
	[ContentView(Resource.Layout.msg_unread)]
	public class UnReadMsgActivity : BaseActivity
	{
		public enum MsgType
		{
			/// <summary>
			/// 我的呼叫：接单和评论
			/// </summary>
			MyTask,
			/// <summary>
			/// 我接的单：成交
			/// </summary>
			MyAcceptTask,
			/// <summary>
			/// 别人呼叫下的评论
			/// </summary>
			TaskComment
		}

		[View(Resource.Id.list_view)]
		ListView mListView;
		[View(Resource.Id.tv_empty)]
		TextView mEmptyView;
		[View(Resource.Id.loading)]
		View mLoadingView;
		[View(Resource.Id.error_view)]
		ErrorView mErrorView;

		List<UserTaskNotify> mMessages;
		Adapter mAdapter;

		public static void Start(Context context, MsgType type)
		{
			var intent = new Intent(context, typeof(UnReadMsgActivity));
			intent.PutExtra("extra.value", (int)type);
			context.StartActivity(intent);
		}

		protected override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			mMessages = new List<UserTaskNotify>();
			mAdapter = new Adapter(this, mMessages);
			mListView.Adapter = mAdapter;
			mListView.ItemClick += (o, e) =>
			{
				// Marking it read also tells the tabs to recount.
				var item = mMessages[e.Position];
				UserTaskNotify.UpdateReadState(true, item.Id);
				mMessages.RemoveAt(e.Position);
				mAdapter.NotifyDataSetChanged();
				TaskDetailActivity.Start(this, item.TaskId, item.Type == TaskNotifyType.Comment ? TaskDetailActivity.TabIndex.Comment : TaskDetailActivity.TabIndex.Accepter);
			};
			mErrorView.RetryClick += (a, b) => Fetch();
			Fetch();
		}

		void Fetch()
		{
			// The same filters as the counts on the tabs.
			var type = (MsgType)Intent.GetIntExtra("extra.value", 0);
			var unread = type == MsgType.MyTask
				? UserTaskNotify.GetUnReadMsgId(true, TaskNotifyType.Accepted, TaskNotifyType.Comment)
				: UserTaskNotify.GetUnReadMsgId(false, type == MsgType.MyAcceptTask ? TaskNotifyType.OtherAcceptSelfTask : TaskNotifyType.Comment);
			mErrorView.Visibility = ViewStates.Gone;
			mLoadingView.Visibility = ViewStates.Visible;
			new Request(Constants.SERVER_USER_TASK_NOTIFY).PostAsync(r =>
			{
				RunOnUiThread(() =>
				{
					mLoadingView.Visibility = ViewStates.Gone;
					if (!r.IsSuccess)
					{
						mErrorView.Text = r.ErrorMessage;
						mErrorView.Visibility = ViewStates.Visible;
						return;
					}
					mMessages.Clear();
					mMessages.AddRange(r.ToObject<List<UserTaskNotify>>().Where(x => unread.Contains(x.Id)));
					mAdapter.NotifyDataSetChanged();
					mListView.EmptyView = mEmptyView;
				});
			});
		}

		class Adapter : BaseListAdapter<UserTaskNotify, Adapter.ViewHolder>
		{
			public Adapter(Context context, IList<UserTaskNotify> datasource) : base(context, datasource)
			{
			}

			protected override int LayoutId => Resource.Layout.msg_unread_item;

			protected override void OnBindViewHolder(ViewHolder holder, int position)
			{
				var item = this[holder.Position];
				holder.Type.Text = item.Type == TaskNotifyType.Comment ? "评论" : item.Type == TaskNotifyType.Accepted ? "接单" : "成交";
				holder.Title.Text = item.UserNickName;
				holder.Content.Text = item.Content;
				holder.Time.Text = item.DateCreated.TextSinceNow();
			}

			public class ViewHolder : BaseListAdapter<UserTaskNotify, ViewHolder>.BaseViewHolder
			{
				[View(Resource.Id.MsgType)]
				public TextView Type;
				[View(Resource.Id.tv_title)]
				public TextView Title;
				[View(Resource.Id.tv_content)]
				public TextView Content;
				[View(Resource.Id.tv_time)]
				public TextView Time;
			}
		}
	}
}
