/*
 * Loads a chosen photo, lets the user crop it and uploads the crop as the new avatar. Start passes
 * the file path as an extra, and OnActivityCreated checks that the file exists. LoadImage then
 * decodes a scaled bitmap on a background task, shows it and enables Save. SaveUserImage clips the
 * view, writes a compressed JPEG into the app temp directory and posts it. On success it caches
 * the file under the new URL and updates the token. mBitmap is shared by these steps, and
 * OnDestroy recycles it and clears the temp directory.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Landarel.Widget.Image;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.ViewBind;
using System;
using System.IO;
using System.Threading.Tasks;
using Helper.Mobile.Image;
using Helper.Mobile.User;
using Helper.Mobile.Android.App.Image;
using Helper.User;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App.User
{
    /// <summary>
    /// 图像剪切.
    /// </summary>
    [Activity(Label = "设置头像", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop,
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.UserImageCrop)]
    public class UserImageCropActivity : BaseActivity
    {
        [View(Resource.Id.clipImageView)]
        private ClipImageView mImageView;
        /// <summary>
        /// Not view-bound: it is taken from the Save menu's action view in OnCreateOptionsMenu, so
        /// it can still be null when the image finishes loading.
        /// </summary>
        private Button mBtnSave;
        private string mFilePath;
        /// <summary>
        /// Holds the decoded photo, then the clipped result once saving begins.
        /// </summary>
        private Bitmap mBitmap;

        /// <summary>
        /// The path travels under the same extra.value key that OnActivityCreated reads.
        /// </summary>
        public static void Start(Context context, string filePath)
        {
            var intent = new Intent(context, typeof(UserImageCropActivity));
            intent.PutExtra("extra.value", filePath);
            context.StartActivity(intent);
        }

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            mFilePath = Intent.GetStringExtra("extra.value");
            // A blank path, or a file no longer on disk, closes the screen at once with a toast,
            // before any decoding.
            if (DataValidator.IsNullOrBlank(mFilePath) || !System.IO.File.Exists(mFilePath))
            {
                Toast.Show(this, "照片不存在或已删除");
                Finish();
                return;
            }
            LoadImage();
        }

        private void LoadImage()
        {
            // Decoding runs off the UI thread; only the view update is posted back.
            Task.Factory.StartNew(() =>
                {
                    var widthMax = 800;
                    var heightMax = 800;
                    //先获取图片大小
                    var size = ImageUtils.GetImageSize(mFilePath);
                    // size[0] is used as the width and size[1] as the height. Either one below 1
                    // means the photo could not be read, and nothing is decoded.
                    if (size[0] < 1 || size[1] < 1)//照片损坏无法获取照片信息
                    {
                        Toast.Show(this, "无法读取照片信息");
                        return;
                    }
                    // Only the width is capped. A 1600x1200 photo gets a height of 800/(1600/1200)
                    // = 600. A photo up to 800 wide keeps its own size, whatever its height.
                    if (size[0] > widthMax)
                    {
                        heightMax = (int)(widthMax / ((float)size[0] / (float)size[1]));
                    }
                    else
                    {
                        widthMax = size[0];
                        heightMax = size[1];
                    }
                    mBitmap = ImageUtils.DecodeFile(mFilePath, widthMax, heightMax);
                    RunOnUiThread(() =>
                        {
                            mImageView.SetImageBitmap(mBitmap);
                            if (mBtnSave != null)
                                mBtnSave.Enabled = true;
                        });
                });
        }

        private void SaveUserImage()
        {
            // Save is refused until a bitmap has been decoded.
            if (mBitmap == null)
            {
                Toast.Show(this, "请选择照片");
                return;
            }
            var dialog = LoadingDialog.ShowDialog(this, null, false);
            Task.Factory.StartNew(() =>
                {
                    // Clip reads the crop from the view on this background task and replaces
                    // mBitmap.
                    mBitmap = mImageView.Clip();
                    // A GUID file name gives each upload its own file inside the temp directory
                    // that OnDestroy clears.
                    var filePath = System.IO.Path.Combine(AppContext.AppTempDir, string.Format("{0}.jpg", Guid.NewGuid()));
                    // The clip is compressed against IMAGE_UPLOAD_MAX_BYTES before its path is
                    // posted as the request value.
                    ImageUtils.Compress(mBitmap, Constants.IMAGE_UPLOAD_MAX_BYTES, filePath);
                    var request = new UserUpdaterRequest(Constants.SERVER_USER_UPDATER)
                    {
                        ActionType = UserUpdateAction.Image,
                        Values = new string[] { filePath }
                    };
                    request.PostAsync(r =>
                        {
                            RunOnUiThread(() =>
                                {
                                    dialog.Dismiss();
                                    if (!r.IsSuccess)
                                    {
                                        AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                                        return;
                                    }
                                    // After a successful post, request.Values[0] is read as the
                                    // new image URL.
                                    var imageUrl = request.Values[0];
                                    //设置缓存图片
                                    ImageLoader.CacheToLocal(imageUrl, filePath, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
                                    // The token is updated after the caching step, and then the
                                    // screen closes.
                                    UserToken.CurrentToken.ImageUrl = imageUrl;
                                    UserToken.CurrentToken.Update();
                                    Finish();
                                });
                        });
                });
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.Save, menu);
            var item = menu.FindItem(Resource.Id.mi_save);
            // The Save button lives in the menu item's action view, so its clicks are handled here
            // rather than through menu item selection.
            mBtnSave = item.ActionView.FindViewById(Resource.Id.btn_save) as Button;
            if (mBtnSave != null)
            {
                mBtnSave.Click += (object sender, System.EventArgs e) =>
                {
                    SaveUserImage();
                };
                // Disabled until the image has been decoded; a menu made again afterwards keeps it
                // enabled.
                mBtnSave.Enabled = mBitmap != null;
            }
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnDestroy()
        {
            // Releases the bitmap's native memory, then empties the temp directory that holds any
            // compressed upload file.
            if (mBitmap != null)
            {
                mBitmap.Recycle();
                mBitmap.Dispose();
            }
            AppContext.ClearTempDir();
            base.OnDestroy();
        }
    }
}
