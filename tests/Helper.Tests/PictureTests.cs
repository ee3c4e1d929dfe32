// The picture jobs on the device in-process: the pickers over the device's gallery folder and its camera, compression before
// upload, pictures loaded from the service into the task's grid, and the viewer the grid opens.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Support.V4.View;
using Android.Widget;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Image;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Image;
using Helper.Mobile.Location;
using Helper.Mobile.Tasks;
using Xunit;
using AppContext = Helper.Mobile.AppContext;
using Drawing = System.Drawing;
using Task = System.Threading.Tasks.Task;

namespace Helper.Tests
{
    public class PictureTests
    {
        /// <summary>
        /// A fresh device for each test.
        /// </summary>
        public PictureTests() => TestDevice.Fresh();

        [Fact]
        public void PickingTwoPicturesFromTheGalleryReturnsTheirPathsNewestFirstUpToTheLimit()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090201");
            var gallery = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath;
            // Three pictures with distinct write times, one in the gallery root and two in its
            // Camera folder. The album header must count all three.
            Picture(Path.Combine(gallery, "old.jpg"), 320, 240, DateTime.Now.AddDays(-2));
            var newest = Picture(Path.Combine(gallery, "Camera", "new.jpg"), 320, 240, DateTime.Now);
            var middle = Picture(Path.Combine(gallery, "Camera", "mid.png"), 240, 320, DateTime.Now.AddDays(-1));
            // The picker is opened with a limit of two, which the toast checked below confirms.
            var result = Pick(caller => LocalImageActivity.Start(caller, 2, 1), () =>
            {
                Assert.True(AppHost.WaitFor(() => (AppHost.Find("id_tv_albumName") as TextView)?.Text == "所有照片(3张)"));
                // Rows 1 to 3 are tapped. The third tap goes past the limit of two and raises the
                // toast, so only two pictures stay selected.
                foreach (var row in new[] { 1, 2, 3 }) AppHost.Tap(AppHost.Find("id_recyclerview#" + row));
                Assert.Contains("您最多能选 2 张照片", AppHost.Toasts);
                AppHost.Tap(AppHost.Find("text"));
            });
            // The result must list the newest picture (today) before the middle one (a day old).
            // The two-day-old picture is not included.
            Assert.Equal(new[] { newest, middle }, result.GetStringArrayListExtra("extra.data"));
        }

        [Fact]
        public void TheCameraTileAsksForThePermissionAndReturnsTheShot()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090202");
            var shot = Picture(Path.Combine(Application.DataDir, "shot.jpg"), 640, 480, DateTime.Now);
            var camera = AppHost.ExternalHandler;
            // Answers the camera intent by copying the prepared shot to the output URI it carries,
            // returning Ok. The real handler is restored in finally.
            AppHost.ExternalHandler = i =>
            {
                File.Copy(shot, new Uri(i.GetParcelableExtra("output").ToString()).LocalPath);
                return Tuple.Create(Result.Ok, (Intent)null);
            };
            try
            {
                var result = Pick(caller => LocalImageSingleActivity.Start(caller, 3), () =>
                {
                    Assert.True(AppHost.WaitFor(() => AppHost.Find("id_recyclerview#0") != null));
                    // The first tap on the camera tile asks for permission, and the denial must
                    // toast.
                    AppHost.Tap(AppHost.Find("id_recyclerview#0"));
                    Assert.True(AppHost.WaitFor(() => AppHost.Prompt != null));
                    AppHost.Answer(false);
                    Assert.True(AppHost.WaitFor(() => AppHost.Toasts.Contains("无法使用拍照：您尚未授权")));
                    // The second tap shows the rationale dialog. Confirming asks again, and
                    // granting lets the camera run.
                    AppHost.Tap(AppHost.Find("id_recyclerview#0"));
                    Assert.True(AppHost.WaitFor(() => (AppHost.Find("text") as TextView)?.Text == "需要获取调用相机权限，才可以进行拍照。"));
                    AppHost.Tap(AppHost.Find("confirm"));
                    Assert.True(AppHost.WaitFor(() => AppHost.Prompt != null));
                    AppHost.Answer(true);
                });
                var path = result.GetStringExtra("extra.value");
                // The returned path must be in the app's temp folder and hold exactly the bytes of
                // the shot.
                Assert.StartsWith(AppContext.AppTempDir, path);
                Assert.Equal(File.ReadAllBytes(shot), File.ReadAllBytes(path));
            }
            finally { AppHost.ExternalHandler = camera; }
        }

        [Fact]
        public async Task PicturesAreCompressedToTheLimitsBeforeUpload()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090203");
            var big = Picture(Path.Combine(Application.DataDir, "big.jpg"), 3000, 2000, DateTime.Now);
            // The source must be over 200 KB, so passing the download check below depends on
            // compression.
            Assert.True(new FileInfo(big).Length > 200 * 1024);
            var task = NewTask(big, Picture(Path.Combine(Application.DataDir, "small.png"), 400, 300, DateTime.Now));
            Assert.True((await task.PostAsyncWait()).IsSuccess);
            // 3000×2000 is scaled to 1080×720, keeping the 3:2 ratio with a factor of 0.36.
            // 400×300 stays at its size.
            Assert.Equal(new[] { (1080, 720), (400, 300) }, task.Images.Select(i => (i.Width, i.Height)));
            // Every uploaded file is downloaded back and must be non-empty and at most 200 KB.
            using (var web = new WebClient())
                foreach (var image in task.Images)
                    Assert.InRange(web.DownloadData(image.ImageUrl).Length, 1, 200 * 1024);
        }

        [Fact]
        public async Task ATasksPicturesLoadFromTheServiceAndItsGridOpensTheViewerAtTheTappedOne()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090204");
            var task = NewTask(Picture(Path.Combine(Application.DataDir, "a.jpg"), 640, 480, DateTime.Now), Picture(Path.Combine(Application.DataDir, "b.jpg"), 480, 640, DateTime.Now));
            Assert.True((await task.PostAsyncWait()).IsSuccess);
            AppHost.Run(() => TaskDetailActivity.Start(AppHost.CurrentActivity, task.Id));
            // Both grid cells must show pictures, and loading them must leave files in the image
            // cache folder.
            Assert.True(AppHost.WaitFor(() => Shown("mImageGrid#0") && Shown("mImageGrid#1")));
            Assert.NotEmpty(Directory.GetFiles(AppContext.AppImageCacheDir));
            // Tapping the second cell must open the viewer with its pager at index 1.
            AppHost.Tap(AppHost.Find("mImageGrid#1"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is ImageViewerActivity && Shown("id_imageview")));
            Assert.Equal(1, AppHost.Run(() => ((ViewPager)AppHost.Find("viewPager")).CurrentItem));
            // Tapping the shown picture closes the viewer and returns to the task detail.
            AppHost.Tap(AppHost.Find("id_imageview"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDetailActivity));

            // An empty image list must be rejected with a toast, leaving the task detail on top.
            AppHost.Run(() => ImageViewerActivity.Start(AppHost.CurrentActivity, new ImageExtraInfo { Images = new string[0] }));
            Assert.True(AppHost.WaitFor(() => AppHost.Toasts.Contains("请求参数不正确") && AppHost.CurrentActivity is TaskDetailActivity));
        }

        [Fact]
        public async Task ViewsLoadingThePictureAtOnceAllShowIt()
        {
            TestDevice.StartApp();
            TestDevice.SignIn("13700090205");
            var task = NewTask(Picture(Path.Combine(Application.DataDir, "c.jpg"), 1600, 1200, DateTime.Now));
            Assert.True((await task.PostAsyncWait()).IsSuccess);
            // Four views request the same URL at once. Every one must end up with a drawable, not
            // only the first.
            var views = AppHost.Run(() => Enumerable.Range(0, 4).Select(i => new ImageView(AppHost.CurrentActivity)).ToArray());
            AppHost.Run(() => { foreach (var view in views) ImageLoader.Remote(view, task.Images[0].ImageUrl, 200, 200); });
            Assert.True(AppHost.WaitFor(() => views.All(v => v.Drawable != null)));
        }

        /// <summary>Starts a picker from the current screen, as the screens that use one do, and returns its result.</summary>
        static Intent Pick(Action<BaseActivity> start, Action pick)
        {
            var caller = (BaseActivity)AppHost.CurrentActivity;
            Intent result = null;
            // The handler is attached before the picker starts, so its result cannot be missed.
            caller.ActivityResult += (s, e) => result = e.Intent;
            AppHost.Run(() => start(caller));
            pick();
            Assert.True(AppHost.WaitFor(() => result != null));
            return result;
        }

        static NewTaskRequest NewTask(params string[] pictures)
        {
            var request = new NewTaskRequest(Constants.SERVER_TASK_NEW)
            {
                Location = new LocationInfo { AdCode = "110108", Address = "北京市海淀区颐和园路5号", AddressTitle = "北京大学", Latitude = 39.992787, Longitude = 116.310316 },
                Title = "看图",
                Content = "帮我看看这些照片",
                Expires = 1440
            };
            // Every path is passed in one AddImage call, in order.
            request.AddImage(pictures);
            return request;
        }

        static bool Shown(string path) => (AppHost.Find(path) as ImageView)?.Drawable != null;

        /// <summary>Draws a picture of coloured 8 px squares into a file with the given time.</summary>
        static string Picture(string file, int width, int height, DateTime time)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Seeded with the width, so a given size always draws the same squares. The random
            // colour of each 8 px square keeps the file large, as the 200 KB check on the big
            // picture requires.
            var random = new Random(width);
            using (var picture = new Drawing.Bitmap(width, height))
            {
                using (var g = Drawing.Graphics.FromImage(picture))
                    for (int y = 0; y < height; y += 8)
                        for (int x = 0; x < width; x += 8)
                            using (var brush = new Drawing.SolidBrush(Drawing.Color.FromArgb(random.Next(256), random.Next(256), random.Next(256))))
                                g.FillRectangle(brush, x, y, 8, 8);
                // The format follows the extension, with PNG for .png and JPEG otherwise.
                picture.Save(file, file.EndsWith(".png") ? Drawing.Imaging.ImageFormat.Png : Drawing.Imaging.ImageFormat.Jpeg);
            }
            // The write time is set after saving, because saving would replace it. The picker's
            // newest-first order then follows the given time.
            File.SetLastWriteTime(file, time);
            return file;
        }
    }
}
