using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.User
{
    [Activity(Label = "我接的单", ScreenOrientation = ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.user_accepted_task)]
    public class UserAcceptedTaskActivity : BaseActivity
    {
        const int __MAX_ROW_NUM = 10;
        [View(Resource.Id.task_list)]
        LoadMoreListView mLvTask;
        [View(Resource.Id.empty)]
        TextView mEmptyView;
        [View(Resource.Id.loading)]
        View mLoadingView;
        [View(Resource.Id.error_view)]
        ErrorView mErrorView;
        Adapter mAdapter;
        List<UserAcceptedTask> mTasks;
        int mPageIndex;

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            mTasks = new List<UserAcceptedTask>();
            mAdapter = new Adapter(this, mTasks);
            mLvTask.Adapter = mAdapter;
            BindViewEvents();
            FetchTask(LoadAction.Refresh);
        }

        void FetchTask(LoadAction action)
        {
            mErrorView.Visibility = ViewStates.Gone;
            if (action == LoadAction.Refresh)
            {
                mPageIndex = 1;
                mLoadingView.Visibility = ViewStates.Visible;
                mLvTask.Visibility = ViewStates.Gone;
            }
            new RequestPaging(Constants.SERVER_USER_TASK_ACCEPTED)
            {
                StartRowIndex = (mPageIndex - 1) * __MAX_ROW_NUM,
                MaxRowNum = __MAX_ROW_NUM
            }.PostAsync(r =>
            {
                RunOnUiThread(() =>
                {
                    mLoadingView.Visibility = ViewStates.Gone;
                    if (!r.IsSuccess)
                    {
                        if (action == LoadAction.Refresh)
                        {
                            mErrorView.Visibility = ViewStates.Visible;
                            mErrorView.Text = r.ErrorMessage;
                        }
                        else
                        {
                            mLvTask.NotifyLoadCompleted(true, false);
                            Toast.Show(this, r.ErrorMessage);
                        }
                        return;
                    }
                    if (action != LoadAction.More)
                    {
                        mTasks.Clear();
                    }
                    mTasks.AddRange(r.ToObject<List<UserAcceptedTask>>());
                    mAdapter.NotifyDataSetChanged();
                    mLvTask.Visibility = ViewStates.Visible;
                    mLvTask.EmptyView = mEmptyView;
                    mLvTask.NotifyLoadCompleted(mTasks.Count < r.TotalRowCount, true);
                });
            });
        }

        void BindViewEvents()
        {
            mLvTask.ItemClick += (o, e) =>
            {
                TaskDetailActivity.Start(this, mTasks[e.Position].Id, TaskDetailActivity.TabIndex.Accepter);
            };
            mLvTask.MoreLoading += (a, b) =>
            {
                mPageIndex++;
                FetchTask(LoadAction.More);
            };
            mLvTask.ErrorRetry += (a, b) => FetchTask(LoadAction.More);
            mErrorView.RetryClick += (a, b) => FetchTask(LoadAction.Refresh);
        }

        class Adapter : BaseListAdapter<UserAcceptedTask, Adapter.ViewHolder>
        {
            public Adapter(Context context, IList<UserAcceptedTask> datasource) : base(context, datasource)
            {
            }

            protected override int LayoutId => Resource.Layout.user_accepted_task_item;

            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                var item = this[holder.Position];
                holder.Title.Text = item.Title;
                holder.Content.Text = item.Content;
                // A negative amount is an offer without a price.
                holder.Accepted.Text = item.AcceptAmount < 0 ? item.AcceptContent : string.Format("报价{0}元：{1}", item.AcceptAmount, item.AcceptContent);
                holder.Time.Text = item.AcceptDateTime.TextSinceNow();
                if (item.IsAssigned)
                {
                    holder.State.Text = item.AccepterId == UserToken.CurrentToken.Id ? "已成交" : item.AccepterViewText;
                }
                else
                {
                    holder.State.Text = item.RemainTimeText;
                }
            }

            public class ViewHolder : BaseListAdapter<UserAcceptedTask, ViewHolder>.BaseViewHolder
            {
                [View(Resource.Id.task_title)]
                public TextView Title;
                [View(Resource.Id.task_content)]
                public TextView Content;
                [View(Resource.Id.UserAcceptedBox)]
                public TextView Accepted;
                [View(Resource.Id.TaskAcceptedTime)]
                public TextView Time;
                [View(Resource.Id.task_details_assignment_message)]
                public TextView State;
            }
        }
    }
}
