/*
 * Shows system notification messages as a paged list that appends one page each time the list view
 * asks for more. On creation it clears the system notification, binds an adapter over the same
 * message list the activity changes, and loads page 1. About 100 ms later it marks all local
 * messages read and broadcasts NOTIFY_MSG_READ. A tap opens a web page or a task's detail
 * depending on the message type. A long press offers deletion through one reused option dialog,
 * and the menu clears everything after confirmation; each change to the list is followed by
 * NotifyDataSetChanged.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Msg;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Image;
using Helper.Mobile.Message;
using Helper.Mobile.ViewBind;
using Android.Graphics;

namespace Helper.Mobile.Android.App.Msg
{
	[Activity(Label = "系统消息", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait)]
	[ContentView(Resource.Layout.msg_list)]
	public class MsgActivity : BaseActivity
	{
		/// <summary>
		/// Page number passed to FetchMsg; it starts at 1 and only grows, by one on each
		/// MoreLoading event.
		/// </summary>
		private int mPageIndex = 1;
		#region UI
		[View(Resource.Id.list_view)]
		private LoadMoreListView mListView;
		[View(Resource.Id.tv_empty)]
		private TextView mEmptyView;
		#endregion

		private List<Mobile.Message.NotifyMessage> mMessages;
		private Adapter mAdapter;
		private OptionDialog mDialog;
		/// <summary>
		/// Row of the latest long press; the dialog's handler is attached only once, so it reads
		/// this field instead of capturing each press's position.
		/// </summary>
		private int mSelectedPosition;

		protected override void OnActivityCreated(global::Android.OS.Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			AppUtils.ClearNotification(Constants.NOTIFICATION_ID_SYS);
			mMessages = new List<Mobile.Message.NotifyMessage>();
			// The adapter is given the same list instance, so AddRange, RemoveAt and Clear on
			// mMessages show up after NotifyDataSetChanged.
			mAdapter = new Adapter(this, mMessages);
			mListView.Adapter = mAdapter;
			mListView.EmptyView = mEmptyView;
			BindViewEvents();
			Fetch(LoadAction.Init);
			// Marking read and then sending NOTIFY_MSG_READ lets bound receivers recount their
			// unread badges, as TaskFragment does for this action.
			mListView.PostDelayed(() =>
			{
				//把本地所有消息标记为已读
				Mobile.Message.NotifyMessage.UpdateReadState();
				Mobile.Message.LocalNotification.Send(Mobile.Message.LocalNotification.NOTIFY_MSG_READ);
			}, 100);
		}

		private void Fetch(LoadAction action)
		{
			// Whatever the action, the page for mPageIndex is appended to the list on the UI
			// thread.
			Mobile.Message.NotifyMessage.FetchMsg(mPageIndex, r =>
			{
				RunOnUiThread(() =>
				{
					// A page of 20 or more rows keeps load-more on; for example, 20 rows allows
					// another page and 19 ends paging.
					mListView.NotifyLoadCompleted(r.Count >= 20, true);
					mMessages.AddRange(r);
					mAdapter.NotifyDataSetChanged();
				});
			});
		}

		private void BindViewEvents()
		{
			mListView.MoreLoading += (a, b) =>
			{
				mPageIndex++;
				Fetch(LoadAction.LoadMore);
			};
			mListView.ItemClick += (o, e) =>
			{
				// e.Position indexes mMessages directly; message types other than the two cases
				// below do nothing.
				var item = mMessages[e.Position];
				switch (item.Type)
				{
					case NotifyType.Web: //打开WEB链接
						WebActivity.Start(this, item.Tag);
						break;
					case NotifyType.TaskComment: //任务评论
						var taskId = DataConverter.ToGuid(item.Tag);
						// An empty Guid is treated as no task, so nothing opens.
						if (taskId != System.Guid.Empty)
						{
							TaskDetailActivity.Start(this, taskId, TaskDetailActivity.TabIndex.Accepter);
						}
						break;
				}
			};
			mListView.ItemLongClick += (o, e) =>
			{
				mSelectedPosition = e.Position;
				// The dialog is built on the first long press only; later presses just update
				// mSelectedPosition and show it again.
				if (mDialog == null)
				{
					mDialog = new OptionDialog(this);
					mDialog.Add(new ListItemInfo { Id = 1, Text = "删除此消息" });
					mDialog.OptionSelected += (sender, ev) =>
					{
						if (ev.SelectedItem.Id == 1)
						{
							var data = mMessages[mSelectedPosition];
							// The stored message is deleted by Id and the same row is removed from
							// the list, keeping storage and display in step.
							NotifyMessage.Delete(data.Id);
							mMessages.RemoveAt(mSelectedPosition);
							mAdapter.NotifyDataSetChanged();
						}
					};
				}
				mDialog.Show();
			};

		}

		protected override bool IsLoginRequired
		{
			get { return false; }
		}

		public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.MsgClear, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
		{
			if (item.ItemId == Resource.Id.action_clear_msg) //清空消息
			{
				var dlg = Dialog.ConfirmDialog.ShowDialog(this, "确定要清空所有信息通知吗？");
				dlg.ConfirmClick += (a, b) =>
				{
					// Stored messages and the in-memory list are cleared together before the
					// adapter refreshes.
					NotifyMessage.ClearAll();
					mMessages.Clear();
					mAdapter.NotifyDataSetChanged();
				};
			}
			return base.OnOptionsItemSelected(item);
		}

		private class Adapter : Helper.Mobile.Android.App.Adapter.BaseListAdapter<NotifyMessage, Adapter.ViewHolder>
		{
			public Adapter(global::Android.Content.Context context, IList<NotifyMessage> datasource)
				: base(context, datasource) { }

			protected override int LayoutId
			{
				get { return Resource.Layout.msg_item; }
			}

			protected override void OnBindViewHolder(Adapter.ViewHolder holder, int position)
			{
				var item = this[holder.Position];
				holder.Title.Text = item.Title;
				holder.Content.Text = item.Content;
				holder.Time.Text = item.TimeText;

				// A blank URL hides the image view so that a recycled row does not keep an earlier
				// message's picture.
				if (DataValidator.IsNullOrBlank(item.ImageUrl))
				{
					holder.Image.Visibility = ViewStates.Gone;
				}
				else
				{
					holder.Image.Visibility = ViewStates.Visible;
					ImageLoader.Remote(holder.Image, item.ImageUrl, 400, 0);
				}
			}

			/// <summary>
			/// Each property is bound by its View attribute to a view id in the msg_item layout.
			/// </summary>
			public class ViewHolder : Helper.Mobile.Android.App.Adapter.BaseListAdapter<NotifyMessage, Adapter.ViewHolder>.BaseViewHolder
			{
				[View(Resource.Id.tv_time)]
				public TextView Time { get; set; }
				[View(Resource.Id.tv_title)]
				public TextView Title { get; set; }
				[View(Resource.Id.tv_content)]
				public TextView Content { get; set; }
				[View(Resource.Id.iv_image)]
				public ImageView Image { get; set; }
			}
		}
	}
}
