/*
 * Holds the two list adapters of the home screen: HelperAdapter fills the header's strip of helper
 * avatars, and Adapter fills one row per user task. Each adapter names a layout, and its holders
 * mark their views with [View] so ViewBinder.Bind can fill them by resource id. Task rows keep
 * label text read once in the constructor and format counts into it on every bind. Thumbnails load
 * at bind time only while the list is at rest; when scrolling stops, OnScrollStateChanged loads
 * them for the holders between the first and last visible index.
 */
namespace Helper.Mobile.Android.App
{
    using global::Android.Graphics;
    using global::Android.Support.V4.Widget;
    using global::Android.Support.V7.Widget;
    using global::Android.Views;
    using global::Android.Widget;
    using Helper.Mobile.Android.App.Adapter;
    using Helper.Mobile.Android.App.Tasks;
    using Helper.Mobile.Android.App.Widget;
    using Helper.Mobile.Tasks;
    using Helper.Mobile.User;
    using Helper.Mobile.ViewBind;

    partial class HomeFragment
    {
        /// <summary>
        /// Horizontal strip of helper avatars shown in the list header.
        /// </summary>
        sealed class HelperAdapter : BaseAdapter<HelperInfo, HelperAdapter.ViewHolder>
        {
            public HelperAdapter(global::Android.Content.Context context, System.Collections.Generic.IList<HelperInfo> datasource)
                : base(context, datasource)
            {
            }

            /// <summary>
            /// The view type is ignored, so every avatar uses the same icon layout.
            /// </summary>
            protected override int GetLayoutId(int viewType)
            {
                return Resource.Layout.home_layout_icon_item;
            }

            protected override void OnBindHolder(ViewHolder holder, int position)
            {
                var item = DataSource[position];
                // A null or blank URL falls back to the bundled default avatar, so a reused holder
                // shows the placeholder instead of an earlier helper's picture.
                if (DataValidator.IsNullOrBlank(item.UserImageUrl))
                {
                    holder.ImageView.SetImageResource(Resource.Drawable.default_avatar);
                }
                else
                {
                    // Avatars are requested at 100 by 100.
                    Helper.Mobile.Image.ImageLoader.Remote(holder.ImageView, item.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
                }
            }

            /// <summary>
            /// itemView is the inflated icon layout, and the holder's ImageView is bound from
            /// iv_icon inside it.
            /// </summary>
            protected override ViewHolder OnCreateHolder(View itemView, int viewType)
            {
                return new HelperAdapter.ViewHolder(itemView);
            }

            /// <summary>
            /// ImageView is a property rather than a field; [View] accepts either.
            /// </summary>
            public sealed class ViewHolder : RecyclerView.ViewHolder
            {
                [View(Resource.Id.iv_icon)]
                public Com.Landarel.Widget.Image.CornerImageView ImageView
                {
                    get;
                    set;
                }

                public ViewHolder(View itemView)
                    : base(itemView)
                {
                }
            }
        }

        /// <summary>
        /// Rows for the user's tasks; list positions here exclude the header.
        /// </summary>
        class Adapter : BaseListAdapter<UserTask, Adapter.ViewHolder>
        {
            /// <summary>
            /// Label prefixes for the comment and accepter counts, set once in the constructor and
            /// only read afterwards.
            /// </summary>
            string mCommentText;
            string mAcceptText;

            public Adapter(global::Android.Content.Context context, System.Collections.Generic.IList<UserTask> datasource)
                : base(context, datasource)
            {
                // Labels are read once, so each bind only formats the counts, e.g. the label
                // followed by 3.
                mCommentText = context.Resources.GetString(Resource.String.task_comment_text);
                mAcceptText = context.Resources.GetString(Resource.String.task_accepter_text);
            }

            protected override int LayoutId
            {
                get
                {
                    return Resource.Layout.home_fragment_item_row;
                }
            }

            /// <summary>
            /// Both the requested image size and the cell size are square, and the cell size is
            /// converted from dp to pixels for this Context.
            /// </summary>
            protected override void OnViewCreated(ViewHolder holder, int position)
            {
                base.OnViewCreated(holder, position);
                // Thumbnails are requested at 200 by 200 and shown in 40 dp cells.
                holder.Images.ImageWidth = holder.Images.ImageHeight = Constants.TASK_IMAGE_SIZE_DEFAULT;
                holder.Images.ImageViewWidth = holder.Images.ImageViewHeight = AppUtils.ToPixels(Context, 40);
            }

            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                // Reads by the holder's position rather than the position parameter.
                var item = this[holder.Position];
                holder.Title.Text = item.Title;
                holder.Content.Text = item.Content;
                // For example, a task with CommentNum 5 shows the comment label, a space, then 5;
                // the accepter count is formatted the same way.
                holder.Comments.Text = string.Format("{0} {1}", mCommentText, item.CommentNum);
                holder.Accepters.Text = string.Format("{0} {1}", mAcceptText, item.AccepterNum);
                holder.ViewCount.Text = item.ViewCountText;
                holder.Time.Text = item.DateCreatedText;
                // An assigned accepter needs both an id and a non-blank nickname; otherwise the
                // remaining time is shown instead.
                if (item.AccepterId.HasValue && !DataValidator.IsNullOrBlank(item.AccepterNickName))
                {
                    // Only one of the accepter name and the remaining time is visible in a row at
                    // a time.
                    holder.AccepterName.Visibility = ViewStates.Visible;
                    holder.AccepterName.Text = item.AccepterViewText;
                    holder.RemainTime.Visibility = ViewStates.Gone;
                }
                else
                {
                    holder.AccepterName.Visibility = ViewStates.Gone;
                    // The text is cleared so a recycled row does not keep an earlier name.
                    holder.AccepterName.Text = null;
                    holder.RemainTime.Visibility = ViewStates.Visible;
                    holder.RemainTime.Text = item.RemainTimeText;
                }

                // Images are bound even while scrolling, so the holder already has this task's
                // images when LoadImages runs later.
                holder.Images.BindImages(item.Images);
                // Images are bound at once but loaded only when the list is at rest; scrolling
                // defers them to OnScrollStateChanged.
                if (!IsScrolling)
                {
                    holder.Images.LoadImages();
                }
            }

            /// <summary>
            /// The two indexes go straight to GetViewHolders, so only holders on screen load
            /// images; rows scrolled past load theirs when they are bound again at rest.
            /// </summary>
            public override void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
            {
                base.OnScrollStateChanged(state, firstVisibleItemIndex, lastVisibileItemIndex);

                // When scrolling stops, images load for the rows now visible.
                if (!IsScrolling)
                {
                    foreach (var view in this.GetViewHolders(firstVisibleItemIndex, lastVisibileItemIndex))
                    {
                        view.Images.LoadImages();
                    }
                }
            }

            /// <summary>
            /// RemainTime is a property and the other views are public fields; [View] fills both
            /// kinds.
            /// </summary>
            public class ViewHolder : BaseViewHolder
            {
                [View(Resource.Id.tv_remain_time)]
                public TextView RemainTime { get; set; }
                [View(Resource.Id.tv_title)]
                public TextView Title;
                [View(Resource.Id.tv_content)]
                public TextView Content;
                [View(Resource.Id.tv_time)]
                public TextView Time;
                [View(Resource.Id.tv_comment_num)]
                public TextView Comments;

                [View(Resource.Id.tv_accepter_num)]
                public TextView Accepters;
                [View(Resource.Id.tv_accepter_name)]
                public TextView AccepterName;

                [View(Resource.Id.tv_view_num)]
                public TextView ViewCount;
                /// <summary>
                /// ImageList is the custom widget whose sizes are set in OnViewCreated and whose
                /// images are loaded in OnBindViewHolder or on scroll stop.
                /// </summary>
                [View(Resource.Id.image_list)]
                public ImageList Images;
            }
        }
    }
}
