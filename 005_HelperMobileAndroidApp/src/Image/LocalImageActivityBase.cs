/*
 * Base activity for picking local pictures. It shows them in a three-column grid, with a camera
 * tile at position 0, and lets the user switch albums from a list that slides up from the bottom.
 * OnActivityCreated creates the lists and asks the subclass for its grid adapter, then binds
 * events and starts the scan. The scan result fills mAllImages, mImages and mAlbums, where album 0
 * is all photos and the rest are grouped by album name. mImages is the same list object the grid
 * adapter holds, so album switches clear and refill it in place, on the UI thread. Subclasses
 * supply the adapter, its item layout, and what to do when a picture is tapped or a photo is
 * taken.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V4.App;
using Android.Content;
using Android.Views.Animations;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.App;
using Android.Graphics;

using Helper.Mobile.Ant;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Image;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Image
{
	/// <summary>
	/// A and V must be the nested adapter and holder types, so BindViewEvents can subscribe to
	/// ItemClick with V-typed arguments.
	/// </summary>
	public abstract class LocalImageActivityBase<A, V> : BaseActivity where A : LocalImageActivityBase<A, V>.LocalImageAdapter where V : LocalImageActivityBase<A, V>.ImageViewHolder
	{
		/// <summary>
		/// Request code passed to RequestPermissions and matched again in
		/// OnRequestPermissionsResult.
		/// </summary>
		private const int __REQUEST_PERMISSION_CAMEAR = 255;
		/// <summary>
		/// View types returned by GetItemViewType: only position 0 is the camera tile.
		/// </summary>
		private const int __VIEW_TYPE_CAMERA = 0;
		private const int __VIEW_TYPE_IMAGE = 1;

		[ViewAttribute(Resource.Id.id_recyclerview)]
		private RecyclerView mRecyclerView; //列表

		[ViewAttribute(Resource.Id.itemID_txtTips)]
		private TextView mLoadingView;	//正在加载界面

		[ViewAttribute(Resource.Id.id_view_album)]
		private View mViewAlbum;	//底部相册部分

		[ViewAttribute(Resource.Id.id_tv_albumName)]
		private TextView mTvAlbumName;	//显示当前相册名

		[ViewAttribute(Resource.Id.id_lv_ablum)]
		private ListView mLvAblum;	//显示相册列表界面（该界面可滑动）

		[ViewAttribute(Resource.Id.id_overlayer)]
		private View mOverLayer;	//打开相册列表时显示的遮罩层

		/// <summary>
		/// mAllImages keeps the full scan result. mImages is a filtered copy of it for the checked
		/// album.
		/// </summary>
		private List<LocalImageScanner.PhotoInfo> mAllImages;	//所有本机图片
		private List<LocalImageScanner.PhotoInfo> mImages;		//当前相册的图片
		/// <summary>
		/// Positions in this list match ListView positions and LocalAlbumAdapter.CheckedIndex;
		/// entry 0 is all photos.
		/// </summary>
		private List<LocalAlbumInfo> mAlbums;					//相册列表
		private A mAdapter;

		//设置本机图片列表界面的Adapter（该界面有照片和相机两种类型的Item，其中条目0为相机）,需要派生类单独实现这个Adapter
		protected abstract A OnCreateAdapter(IList<LocalImageScanner.PhotoInfo> list);

		private LocalAlbumAdapter mAlbumAdapter; //相册列表界面的Adapter
		private int mMaxSelectNum;						//最多可选图片数（用于多图片选择）
		private List<string> mListChecked;				//当前相册选中的图片路径（用于多图片选择）

		/// <summary>
		/// Created on first use and kept, so its Taked handler is attached only once.
		/// </summary>
		private TakeCamera mTakeCamera;					//拍照处理类
		private string mTakeCameraFilePath;				//保存拍照图片的文件路径

		private Animation mAnimAlbumIn;					//进入相册列表时的动画
		private Animation mAnimAlbumOut;				//离开相册列表时的动画
		private Animation mAnimOverLayerIn;				//进入相册列表时，屏幕黑色遮罩层渐变动画
		private Animation mAnimOverLayerOut;			//离开相册列表时，屏幕黑色遮罩层渐变动画

		/// <summary>
		/// 用户点击某个图片后，执行的方法
		/// </summary>
		/// <param name="fileName">点击的图片文件名</param>
		protected abstract void OnImageItemClick(string fileName);

		/// <summary>
		/// 用户调用相机拍照后的动作，须要执行的处理
		/// </summary>
		/// <param name="fileName">相机保存图片的文件名</param>
		protected abstract void OnTakeCameraCompleted(string fileName);

		/// <summary>
		/// Sealed; subclass setup goes in OnImageActivityCreated, which runs after the lists and
		/// album adapter exist but before OnCreateAdapter is called.
		/// </summary>
		protected sealed override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			mAllImages = new List<LocalImageScanner.PhotoInfo>();
			mImages = new List<LocalImageScanner.PhotoInfo>();
			mAlbums = new List<LocalAlbumInfo> ();
			mAlbumAdapter = new LocalAlbumAdapter (this, mAlbums);

			OnImageActivityCreated (savedInstanceState);

			// The adapter gets mImages itself, which is why later code mutates this list and then
			// calls Notify rather than assigning a new one.
			mAdapter = OnCreateAdapter (mImages);
			mRecyclerView.SetLayoutManager (new GridLayoutManager (this, 3));
			mRecyclerView.SetAdapter (mAdapter);

			// The visibility of mLvAblum is the open/closed state that the album button and the
			// back key test.
			mLvAblum.Visibility = ViewStates.Gone;
			mOverLayer.Visibility = ViewStates.Gone;
			// The overlay's resting opacity. The fades run from 0 to 1 and back, which the view
			// multiplies by this, so it does not jump once the fade-in finishes.
			mOverLayer.Alpha = 0.85f;
			mLvAblum.Adapter = mAlbumAdapter;

			BindViewEvents ();
			ScanImage ();
		}

		/// <summary>
		/// 图片列表界面Activity初始化完成之后的事件
		/// </summary>
		/// <param name="savedInstanceState"></param>
		protected virtual void OnImageActivityCreated(Bundle savedInstanceState) {}

		/// <summary>
		/// 相册列表切换（目前只有扫描到本机所有图片结束，或者切换到相册时回调该方法）
		/// </summary>
		protected virtual void OnAlbumChanged() {}

		/// <summary>
		/// 初始化动画
		/// </summary>
		private void InitAnimation()
		{
			// Built on the first press of the album button. The other handlers that play these
			// animations only fire while the list or overlay is visible, which needs that press
			// first.
			if (mAnimAlbumIn == null) {
				// Slides the list from one full own height below its place up to its place.
				mAnimAlbumIn = new TranslateAnimation (
					Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f,
					Dimension.RelativeToSelf, 1f, Dimension.RelativeToSelf, 0f);
				mAnimAlbumIn.Duration = 300;
				mAnimAlbumIn.Interpolator = new DecelerateInterpolator ();
			}

			if (mAnimAlbumOut == null) {
				mAnimAlbumOut = new TranslateAnimation (
					Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 0f,
					Dimension.RelativeToSelf, 0f, Dimension.RelativeToSelf, 1f);
				mAnimAlbumOut.Duration = 300;
				mAnimAlbumOut.Interpolator = new DecelerateInterpolator ();
				// The list is hidden only when the slide-out ends, so it stays visible while it
				// animates.
				mAnimAlbumOut.AnimationEnd += (a, b) => {
					mLvAblum.Visibility = ViewStates.Gone;
				};
			}

			if (mAnimOverLayerIn == null) {
				mAnimOverLayerIn = new AlphaAnimation (0f, 1f);
				mAnimOverLayerIn.Duration = 300;
			}

			if (mAnimOverLayerOut == null) {
				mAnimOverLayerOut = new AlphaAnimation (1f, 0f);
				mAnimOverLayerOut.Duration = 300;
				mAnimOverLayerOut.AnimationEnd += (a, b) => {
					mOverLayer.Visibility = ViewStates.Gone;
				};
			}
		}

		/// <summary>
		/// 绑定View事件并初始化
		/// </summary>
		private void BindViewEvents()
		{
			//图片条目单击响应
			mAdapter.ItemClick += delegate(object o, ItemEventArgs<V> e)
			{
				// Image positions are shifted by one for the camera tile: position 2, for example,
				// shows mImages[1].
				if (mAdapter.GetItemViewType(e.Position) == __VIEW_TYPE_CAMERA) DoCamera();
				else {
					OnImageItemClick(mImages[e.Position - 1].FileName);
					// Rebinding the tapped tile lets OnImageItemBind reflect whatever the subclass
					// changed in OnImageItemClick.
					mAdapter.NotifyItemChanged(e.Position);
				}
			};

			//选择相册按钮单击响应
			mViewAlbum.Click += (a, b) => {
				InitAnimation();
				if (mLvAblum.Visibility == ViewStates.Gone) {
					mLvAblum.Visibility = ViewStates.Visible;
					mOverLayer.Visibility = ViewStates.Visible;
					mOverLayer.StartAnimation(mAnimOverLayerIn);
					mLvAblum.StartAnimation(mAnimAlbumIn);
					// Brings the currently checked album into view each time the list opens.
					mLvAblum.SmoothScrollToPosition(mAlbumAdapter.CheckedIndex);
				} else {
					mOverLayer.StartAnimation(mAnimOverLayerOut);
					mLvAblum.StartAnimation(mAnimAlbumOut);
				}
			};

			//选择相册界面中列表条目单击响应
			mLvAblum.ItemClick += delegate(object o, AdapterView.ItemClickEventArgs e)
			{
				// The list closes on every pick; the grid is reloaded only when a different album
				// is picked.
				mOverLayer.StartAnimation(mAnimOverLayerOut);
				mLvAblum.StartAnimation(mAnimAlbumOut);
				if (e.Position != mAlbumAdapter.CheckedIndex) {
					// Runs before the new pictures are loaded, while mImages still holds the old
					// album.
					OnAlbumChanged();

					//显示对应相册的图片到主界面
					Task.Factory.StartNew(() => {
						// The album's pictures are picked out on a worker thread; the list the
						// adapter holds is refilled, and notified, on the UI thread only.
						var images = new List<LocalImageScanner.PhotoInfo>();
						// Position 0 takes every picture. Any other position keeps those whose
						// AlbumName equals that album's Name; position 2, for example, matches
						// mAlbums[2].Name.
						if (e.Position == 0) images.AddRange(mAllImages);
						else {
							var data = mAlbums[e.Position];
							images.AddRange(mAllImages.Where(x => x.AlbumName == data.Name));
						}

						RunOnUiThread(() => {
							mImages.Clear();
							mImages.AddRange(images);
							mAdapter.NotifyDataSetChanged();
							// CheckedIndex is updated before UpdateAblumSelected so the label
							// reads the new album.
							mAlbumAdapter.CheckedIndex = e.Position;
							mAlbumAdapter.NotifyDataSetChanged();
							UpdateAblumSelected();
						});
					});
				}
			};

			//遮罩层单击响应
			mOverLayer.Click += (a, b) => {
				mOverLayer.StartAnimation(mAnimOverLayerOut);
				mLvAblum.StartAnimation(mAnimAlbumOut);
			};
		}

		/// <summary>
		/// 扫描本机存储卡中所有的图片，并显示出来（图片、图片预览、相册），需要读取外部存储权限
		/// 如果没有授权，会弹出授权框，获取授权后在显示本机所有图片
		/// </summary>
		private void ScanImage()
		{
			// The grid and album bar stay hidden behind the loading text until the scan returns.
			mLoadingView.Visibility = ViewStates.Visible;
			mRecyclerView.Visibility = ViewStates.Gone;
			mViewAlbum.Visibility = ViewStates.Gone;

			LocalImageScanner.StartScan (this, (IList<LocalImageScanner.PhotoInfo> list) => {
				RunOnUiThread(() => {
					// Clearing all three lists first makes each callback replace the data rather
					// than append to it.
					mAllImages.Clear ();
					mImages.Clear();
					mAlbums.Clear();
					mImages.AddRange(list);
					mAllImages.AddRange(list);

					//默认先添加<所有照片>相册，第一张设置为最新的图片(即本机存储中最新的一张图片)
					mAlbums.Add(new LocalAlbumInfo() {
						Name = "所有照片",
						Num = mImages.Count,
						ThumbImagePath = mImages.Count > 0 ? mImages[0].FileName : string.Empty
					});

					//添加<所有图片>后的其他相册
					if (mImages.Count > 0) {
						//mImages 列表数据已经按照存储时间倒序排列的，因此从 mImages 中通过AlbumName分组得到的也是倒序排列好的
						mAlbums.AddRange(mImages.GroupBy(item => item.AlbumName).Select(g => new LocalAlbumInfo() {
							Name = g.Key,	//相册名
							Num = g.Count(),	//图片数
							ThumbImagePath = g.Select(x => x.FileName).FirstOrDefault()   //取每个分组里的第一张图片缩略图（在图片集合已经从新到老的逆序排列好，取分组首项就是当前分组最新的那张图片）
						}));
					}

					// Both adapters read these lists directly, so both must be notified after the
					// refill.
					mAdapter.NotifyDataSetChanged();
					mAlbumAdapter.NotifyDataSetChanged();
					mLoadingView.Visibility = ViewStates.Gone;
					mRecyclerView.Visibility = ViewStates.Visible;
					mViewAlbum.Visibility = ViewStates.Visible;

					// CheckedIndex is not changed here; it starts at 0, the all-photos entry.
					UpdateAblumSelected();
				});
			});
		}

		/// <summary>
		/// 显示当前选中的相册信息
		/// </summary>
		private void UpdateAblumSelected()
		{
			// CheckedIndex must be a valid index into mAlbums; after a scan the list always holds
			// at least the all-photos entry. The label looks like Name(42张).
			var data = mAlbums[mAlbumAdapter.CheckedIndex];
			mTvAlbumName.Text = string.Format("{0}({1}张)", data.Name, data.Num);
		}

		/// <summary>
		/// 启动相机拍照（需要相机相关权限）
		/// </summary>
		private void DoCamera()
		{
			//检查权限
			AppUtils.HasPermissions (this, TakeCamera.PERMISSIONS, (result) => {
				// Without permission, the rationale dialog is shown first when Android asks for
				// one; otherwise permission is requested directly. On a grant,
				// OnRequestPermissionsResult calls DoCamera again.
				if(!result) {
					AppUtils.ShouldShowRequestPermissionRationale(this, TakeCamera.PERMISSIONS, (x) => {
						if(x) {
							PermissionDialog.ShowDialog(this,"需要获取调用相机权限，才可以进行拍照。", "拒绝或禁止后将无法使用拍照功能").ConfirmClick += delegate {
								ActivityCompat.RequestPermissions(this, TakeCamera.PERMISSIONS, __REQUEST_PERMISSION_CAMEAR);
							};
						}
						else ActivityCompat.RequestPermissions(this, TakeCamera.PERMISSIONS, __REQUEST_PERMISSION_CAMEAR);
					});
				}
				else {
					//启动相机
					mTakeCameraFilePath = TakeCamera.NewRandomFileName(".jpg");
					// A fresh file path is chosen for every shot before Take is called.
					if (mTakeCamera == null) {
						mTakeCamera = new TakeCamera(this);
						// The handler reads mTakeCameraFilePath when the event fires, so it checks
						// the latest shot. Success is judged only by whether that file exists.
						mTakeCamera.Taked += (a, b) => {
							//通知相机已经拍照完毕
							if (!File.Exists(mTakeCameraFilePath)) {
								Toast.Show(this, "拍照失败，无法存储到目录：" + mTakeCameraFilePath);
								return;
							}

							OnTakeCameraCompleted(mTakeCameraFilePath);
						};
					}

					mTakeCamera.Take(mTakeCameraFilePath);
				}
			});
		}

		/// <summary>
		/// 获取权限后的回调，需要写在 Activity 的动态权限请求中
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
		{
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			// Results for other request codes are left to the base class.
			if (__REQUEST_PERMISSION_CAMEAR == requestCode) {
				AppUtils.OnRequestPermissionResults (grantResults, (result) => {
					if(!result) Toast.Show(this, "无法使用拍照：您尚未授权");
					else DoCamera();
				});
			}
		}

		/// <summary>
		/// 按返回键事件处理
		/// </summary>
		public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// While the album list is open, Back closes it instead of leaving the activity;
			// returning true consumes the key.
			if (e.KeyCode == Keycode.Back && mLvAblum.Visibility == ViewStates.Visible) {
				mLvAblum.StartAnimation(mAnimAlbumOut);
				mOverLayer.StartAnimation(mAnimOverLayerOut);
				return true;
			}

			return base.OnKeyDown (keyCode, e);
		}

		#region 本机图片Item列表界面适配器

		/// <summary>
		/// Grid adapter that puts a camera tile ahead of every entry in its data source.
		/// </summary>
		public abstract class LocalImageAdapter : BaseAdapter<LocalImageScanner.PhotoInfo, V>
		{
			private int mImageWidth;

			protected abstract int ImageItemLayoutId {get;}

			public LocalImageAdapter(Context context, IList<LocalImageScanner.PhotoInfo> datasource) : base(context, datasource) 
			{
				// Pictures are decoded at 60% of one column's width. On a 1080-pixel-wide screen,
				// for example, (1080 / 3) * 0.6 gives 216 pixels.
				mImageWidth = (int)((context.Resources.DisplayMetrics.WidthPixels / 3.0d) * 0.6);
			}

			/// <summary>
			/// 数据源数量
			/// </summary>
			public override int ItemCount {
                // One extra item for the camera tile, so an empty data source still shows the
                // camera.
                get { return base.ItemCount + 1; }
			}

			/// <summary>
			/// 根据条目类型，获取对应布局
			/// </summary>
			protected sealed override int GetLayoutId(int viewType) 
			{
				//条目布局0是照相机，其他类型为图片
				if(viewType == __VIEW_TYPE_CAMERA) return Resource.Layout.gallery_item_camera;
				else return ImageItemLayoutId;
			}

			/// <summary>
			/// 根据所有条目的位置信息，决定位置条目的类型
			/// </summary>
			public override int GetItemViewType(int position)
			{
				if(position == 0) return __VIEW_TYPE_CAMERA;
				else return __VIEW_TYPE_IMAGE;
			}

			/// <summary>
			/// 绑定条目View
			/// </summary>
			protected sealed override void OnBindHolder(V holder, int position)
			{
				if (holder.ItemViewType == __VIEW_TYPE_CAMERA) return;
				// AdapterPosition - 1 maps the grid position back to the data index.
				var data = this.DataSource[holder.AdapterPosition - 1];
				// While scrolling, the picture is taken only through ImageLoader.Memory; once
				// scrolling ends, OnScrollStateChanged loads the visible tiles through
				// ImageLoader.Local.
				if(IsScrolling) ImageLoader.Memory(holder.ImageView, data.FileName);
				else ImageLoader.Local(holder.ImageView, data.FileName, mImageWidth, mImageWidth, null);
				OnImageItemBind(holder, data);
			}

			/// <summary>
			/// 列表界面滚动状态变更处理
			/// </summary>
			/// <param name="state">滚动状态: 0 结束滚动, 1 开始滚动</param>
			/// <param name="firstVisibleItemIndex">屏幕第一个条目的位置</param>
			/// <param name="lastVisibileItemIndex">屏幕最后一个条目的位置</param>
			public sealed override void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
			{
				base.OnScrollStateChanged(state, firstVisibleItemIndex, lastVisibileItemIndex);
				//列表滚动结束后重新载入当前屏幕条目的图片
				if (state == 0) 
				{
					// Reloads every visible tile at the reduced size when a scroll ends, skipping
					// the camera tile.
					foreach (var holder in GetViewHolders(firstVisibleItemIndex, lastVisibileItemIndex)) 
					{
						if (holder.ItemViewType != __VIEW_TYPE_CAMERA) 
						{
							var data = DataSource[holder.AdapterPosition - 1];
							ImageLoader.Local(holder.ImageView, data.FileName, mImageWidth, mImageWidth, null);
						}
					}
				}
			}

			protected virtual void OnImageItemBind(V holder, LocalImageScanner.PhotoInfo data) { }
		}

		/// <summary>
		/// 本机图片列表界面条目View Holder
		/// </summary>
		public abstract class ImageViewHolder : RecyclerView.ViewHolder
		{
			/// <summary>
			/// Filled by ViewAttribute binding, so every subclass item layout needs a view with
			/// id_imageview.
			/// </summary>
			[ViewAttribute(Resource.Id.id_imageview)]
			public ImageView ImageView { get; private set; }

			public ImageViewHolder(View itemView) : base(itemView)
			{}
		}

		#endregion

		#region 相册列表界面适配器

		/// <summary>
		/// 相册列表界面适配器
		/// </summary>
		public class LocalAlbumAdapter : BaseListAdapter<LocalAlbumInfo, LocalAlbumAdapter.ViewHolder>
		{
			public LocalAlbumAdapter(Context context, IList<LocalAlbumInfo> datasource) : base(context, datasource)
			{}

			/// <summary>
			/// 当前选中相册的位置索引
			/// </summary>
			public int CheckedIndex { get; set; }

			protected override int LayoutId {
				get { return Resource.Layout.gallery_ablum_item; }
			}

			protected override void OnViewCreated(ViewHolder holder, int position)
			{
				base.OnViewCreated(holder, position);
			}

			protected override void OnBindViewHolder(ViewHolder holder, int position)
			{
				// An album with no thumbnail path, such as all photos on an empty device, gets its
				// image cleared. Other thumbnails are decoded at 200 by 200.
				LocalAlbumInfo data = this[holder.Position];
				if (DataValidator.IsNullOrBlank(data.ThumbImagePath)) holder.ImageView.SetImageBitmap (null);
				else ImageLoader.Local (holder.ImageView, data.ThumbImagePath, 200, 200, null);
				holder.Name.Text = data.Name;
				holder.Num.Text = string.Format ("{0} 张", data.Num);
				// Only the row at CheckedIndex shows the check mark, so the list must be notified
				// after CheckedIndex changes.
				holder.Checked.Visibility = (CheckedIndex == holder.Position) ? ViewStates.Visible : ViewStates.Gone;
			}

			public class ViewHolder : BaseViewHolder
			{
				[ViewAttribute(Resource.Id.id_imageview)]
				public ImageView ImageView;
				[ViewAttribute(Resource.Id.id_ablum_name)]
				public TextView Name;
				[ViewAttribute(Resource.Id.id_ablum_num)]
				public TextView Num;
				[ViewAttribute(Resource.Id.id_ablum_checked)]
				public ImageView Checked;
			}
		}

		/// <summary>
		/// 相册信息
		/// </summary>
		public class LocalAlbumInfo
		{
			/// <summary>
			/// 相册名字
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// 相册中图片数
			/// </summary>
			public int Num { get; set; }
			/// <summary>
			/// 相册显示的缩略图图片路径
			/// </summary>
			public string ThumbImagePath { get; set; }
		}
		#endregion
	}

	/// <summary>
	/// 大图浏览信息数据
	/// </summary>
	public abstract class ImageExtraBase
	{
		/// <summary>
		/// 预览小图像宽（通常可以通过传入的view获取，小气泡等无法获取view大小的view可以手动设置此值）
		/// </summary>
		public int SmallWidth { get; set; }
		/// <summary>
		/// 预览小图像高（通常可以通过传入的view获取，小气泡等无法获取view大小的view可以手动设置此值）
		/// </summary>
		public int SmallHeight { get; set; }

		/// <summary>
		/// 预览view的宽（dip为单位,通常可以通过传入的view获取，小气泡等无法获取view大小的view可以手动设置此值）
		/// </summary>
		public int SmallViewWidth { get; set; }
		/// <summary>
		/// 预览view的高（dip为单位,通常可以通过传入的view获取，小气泡等无法获取view大小的view可以手动设置此值）
		/// </summary>
		public int SmallViewHeight { get; set; }
	}

	/// <summary>
	/// 附件预览数据列表
	/// </summary>
	public class ImageExtraInfo : ImageExtraBase
	{
		/// <summary>
		/// 图片url数据列表
		/// </summary>
		public string[] Images { get; set; }
		/// <summary>
		/// 默认打开位置
		/// </summary>
		public int DefaultIndex { get; set; }
	}
}
