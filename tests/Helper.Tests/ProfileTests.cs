// My profile and its editors, the avatar, my album, disliked tags and blacklist, and another user's lists, on the device
// against the service replacement in-process. Other users and their data are made through the app's own request classes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Host;
using Android.Widget;
using Com.Amap.Api.Location;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Image;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Data;
using Helper.Mobile.Image;
using Helper.Mobile.Location;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Mono.Data.Sqlite;
using Xunit;
using AppContext = Helper.Mobile.AppContext;
using Task = System.Threading.Tasks.Task;

namespace Helper.Tests
{
    /// <summary>
    /// Runs on-device UI tests of the signed-in user's profile screens against the in-process
    /// service, each on a new device set up by the constructor. A test signs users in through User,
    /// posts any tasks, dislikes or album pictures it needs with the app's request classes, then
    /// drives screens through AppHost with Tap, LongPress, Type and menu choices. It checks the
    /// result on screen, in the local tables and again through a service request. AppHost.WaitFor
    /// polls on the UI thread, while Until polls async service checks. The visible row count and
    /// the device location are saved per instance and put back in Dispose, because some tests
    /// change them.
    /// </summary>
    public class ProfileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts on a fresh device.
        /// </summary>
        public ProfileTests() => TestDevice.NewDevice();

        /// <summary>
        /// Field initializers run before the constructor body, so this value and the location below
        /// are read before NewDevice runs.
        /// </summary>
        readonly int rows = AppHost.VisibleRows;
        readonly AMapLocation place = AMapLocationClient.DeviceLocation;

        /// <summary>
        /// xUnit calls this after each test, so a test that sets VisibleRows or DeviceLocation does
        /// not change them for the tests after it.
        /// </summary>
        public void Dispose()
        {
            AppHost.VisibleRows = rows;
            AMapLocationClient.DeviceLocation = place;
        }

        /// <summary>
        /// Fails the test unless the service accepts the request, and hands back its response for
        /// ToObject.
        /// </summary>
        static Task<Response> Ok(Request request) => TestDevice.Ok(request);

        /// <summary>Signs a user in on this device with a finished first profile, as the new-user screen leaves it.</summary>
        static async Task<UserToken> User(string phone, string nick)
        {
            // The NewUserRequest goes out under this phone's sign-in. The same three values are
            // then set on the local token and saved with Update, so the device's copy matches the
            // service without a reload. The last user made this way stays signed in, and tests
            // that need several users rely on this order.
            var token = TestDevice.SignIn(phone);
            await Ok(new NewUserRequest(Constants.SERVER_USER_NEWUSER) { NickName = nick, Gender = Genders.Man, City = "北京市" });
            token.NickName = nick;
            token.Gender = Genders.Man;
            token.City = "北京市";
            token.Update();
            return token;
        }

        /// <summary>
        /// Every task is posted at one fixed place with adcode 310101. The two disliked-tag tests
        /// put the device there so their counts of nearby calls include these tasks. Returns the
        /// new task's id.
        /// </summary>
        static Task<Guid> Post(string title) => TestDevice.PostTask(
            new LocationInfo { AdCode = "310101", Address = "上海市黄浦区南京东路1号", AddressTitle = "南京路步行街", Latitude = 31.2374, Longitude = 121.4799 },
            title, "谁有空帮个忙");

        /// <summary>The app starts signed in and the user opens a screen from the drawer.</summary>
        static void FromDrawer(string item)
        {
            // Assumes a user is already signed in, as User leaves it. The drawer is opened with
            // ActionUser before the item is tapped.
            TestDevice.StartApp();
            Tap("ActionUser");
            Tap(item);
        }

        static void Tap(string path)
        {
            // Waits for the view first, so a screen still loading does not make the tap miss. A
            // view that never appears fails with "no" plus the path.
            Assert.True(AppHost.WaitFor(() => AppHost.Find(path) != null), "no " + path);
            AppHost.Tap(AppHost.Find(path));
        }

        static void LongPress(string path)
        {
            Assert.True(AppHost.WaitFor(() => AppHost.Find(path) != null), "no " + path);
            AppHost.LongPress(AppHost.Find(path));
        }

        /// <summary>Waits for what the service holds (AppHost.WaitFor checks on the UI thread).</summary>
        static async Task<bool> Until(Func<Task<bool>> condition)
        {
            // Delay is the loop's step, so the first check runs at once, and later checks run
            // every 50 ms for up to 20 seconds. The condition is awaited here rather than on the
            // UI thread. Returns false on timeout, so the caller's Assert.True fails.
            for (var end = DateTime.Now.AddSeconds(20); DateTime.Now < end; await Task.Delay(50))
                if (await condition()) return true;
            return false;
        }

        static void Type(string path, string text) => AppHost.Type(AppHost.Find(path), text);

        /// <summary>
        /// Reads on the UI thread. Gives null when the view is missing or is not a TextView, so
        /// Shows keeps waiting instead of throwing.
        /// </summary>
        static string Text(string path) => AppHost.Run(() => (AppHost.Find(path) as TextView)?.Text);

        static bool Shows(string path, string text) => AppHost.WaitFor(() => Text(path) == text);

        static bool On<T>() => AppHost.WaitFor(() => AppHost.CurrentActivity is T);

        /// <summary>
        /// In selection mode the toolbar title carries the count of selected items, as in "已选择
        /// (1)". It goes back to the screen's name when selection ends.
        /// </summary>
        static string Title() => AppHost.Run(() => ((Android.Support.V7.Widget.Toolbar)AppHost.Find("toolBar")).Title);

        /// <summary>
        /// Reads the flag on the UI thread. The view must already be on screen.
        /// </summary>
        static bool Enabled(string path) => AppHost.Run(() => AppHost.Find(path).Enabled);

        /// <summary>
        /// Creates the gallery folder under the app's data directory if it is missing, and returns
        /// the path of name inside it. The file itself is not created.
        /// </summary>
        static string Gallery(string name) => System.IO.Path.Combine(Directory.CreateDirectory(System.IO.Path.Combine(Application.DataDir, "gallery")).FullName, name);

        /// <summary>A picture of the given size put in the device's gallery age minutes ago.</summary>
        static string Picture(string name, int width, int height, int age = 0)
        {
            // The shipped default image is scaled to the requested size and compressed to the
            // gallery file. Its write time is then set age minutes back, so tests order pictures
            // by age. For example, in the album test broken.jpg (age 0) is newer than b.jpg (1)
            // and a.jpg (2).
            var file = Gallery(name);
            var blank = BitmapFactory.DecodeFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "drawable", "default_image.png"));
            ImageUtils.Compress(Bitmap.CreateScaledBitmap(blank, width, height, false), 200, file);
            File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-age));
            return file;
        }

        [Fact]
        public async Task EditorsSaveOnlyAChangedValidValueAndTheProfileShowsIt()
        {
            // Starts from the first profile User left, so the phone and the gender "男" shown come
            // from that call.
            await User("13600100001", "小明");
            FromDrawer("UserBox");
            Assert.True(On<PersonInfoActivity>());
            Assert.Equal("13600100001", Text("ib_user_phone/text"));
            Assert.Equal("男", Text("ib_user_sex/text"));

            Tap("ib_user_name");
            Assert.True(On<UserNickNameActivity>());
            // The save button stays off while the field is empty, blank or still the current
            // nickname "小明". It turns on for any change, including "小 明". The space in "小 明" is
            // then refused with a toast, and "小明_2" is saved.
            Assert.False(Enabled("button"));
            Type("nick_name", "   ");
            Assert.False(Enabled("button"));
            Type("nick_name", "小明");
            Assert.False(Enabled("button"));
            Type("nick_name", "小 明");
            Assert.True(Enabled("button"));
            Tap("button");
            Assert.Equal("昵称格式不正确", AppHost.Toasts.Last());
            Type("nick_name", "小明_2");
            Tap("button");
            Assert.True(Shows("ib_user_name/text", "小明_2"));
            Assert.Equal("小明_2", UserToken.CurrentToken.NickName);

            // Each tuple holds the item to tap, the editor's field, the value typed and the text
            // the item must then show. Height and weight come back with their units, so "180" is
            // shown as "180厘米".
            foreach (var (item, field, value, shown) in new[] { ("ib_user_height", "ib_user_height", "180", "180厘米"), ("ib_user_weight", "weight", "70", "70公斤"), ("ib_user_sign", "sign", "乐于助人", "乐于助人") })
            {
                Tap(item);
                // Waits for the editor field itself, since the save button is checked only once
                // the editor is up.
                Assert.True(AppHost.WaitFor(() => AppHost.Find(field) is EditText));
                Assert.False(Enabled("button"));
                Type(field, value);
                Tap("button");
                Assert.True(Shows(item + "/text", shown));
            }

            // the service keeps what the editors posted
            var fresh = (await Ok(new Request(Constants.SERVER_USER_CHECK_TOKEN))).ToObject<UserToken>();
            // Comparing as one tuple makes a mismatch report all four values at once.
            Assert.Equal(("小明_2", "180", "70", "乐于助人"), (fresh.NickName, fresh.Height, fresh.Weight, fresh.Sign));
            // Fails if anything was logged to AppHost.Errors while the screens ran.
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public async Task BirthdayAndCityChangeThroughTheirPickers()
        {
            await User("13600100002", "小红");
            FromDrawer("UserBox");
            Assert.True(On<PersonInfoActivity>());
            Tap("ib_user_birthday");
            // The picker's year, month and day are typed in before confirm stores 1990-05-31 on
            // the screen and in the token.
            Type("year", "1990");
            Type("month", "5");
            Type("day", "31");
            Tap("confirm");
            Assert.True(Shows("ib_user_birthday/text", "1990-05-31"));
            Assert.True(AppHost.WaitFor(() => UserToken.CurrentToken.Birthday == new DateTime(1990, 5, 31)));
            // left at February, the picker opens again on the stored 31st
            Tap("ib_user_birthday");
            Type("month", "2");
            Tap("cancel");
            Tap("ib_user_birthday");
            Tap("confirm");
            // Cancel throws away the February choice, so confirming straight away keeps the stored
            // date.
            Assert.Equal("1990-05-31", Text("ib_user_birthday/text"));

            AppHost.WaitIdle();   // the city item opens the picker once the location has come
            Tap("ib_user_city");
            Assert.True(On<CityActivity>());
            // A quoted path taps the view that shows that exact text.
            Tap("\"上海市 - Shanghai\"");
            Assert.True(On<PersonInfoActivity>());
            Assert.True(Shows("ib_user_city/text", "上海市"));
            Assert.True(AppHost.WaitFor(() => UserToken.CurrentToken.City == "上海市"));
            var fresh = (await Ok(new Request(Constants.SERVER_USER_CHECK_TOKEN))).ToObject<UserToken>();
            // Reads the profile back from the service, so the picker changes are checked there and
            // not only on the device.
            Assert.Equal((new DateTime(1990, 5, 31), "上海市"), (fresh.Birthday, fresh.City));
        }

        [Fact]
        public async Task AvatarIsPickedCroppedToItsSquareUploadedAndSet()
        {
            await User("13600100003", "小刚");
            // A 640x480 picture is the only one in the gallery, so it appears in row 1 of the
            // picker.
            Picture("wide.jpg", 640, 480);
            FromDrawer("UserBox");
            Tap("fl_user_image");
            Assert.True(On<LocalImageSingleActivity>());
            Tap("id_recyclerview#1");
            Assert.True(On<UserImageCropActivity>());
            // Save turns on only once the cropper holds the picture.
            Assert.True(AppHost.WaitFor(() => Enabled("btn_save")));
            AppHost.Run(() => AppHost.CurrentActivity.InvalidateOptionsMenu());   // the menu is made again after the picture is in
            AppHost.WaitIdle();
            Assert.True(Enabled("btn_save"));
            AppHost.ChooseMenu("保存");
            Assert.True(On<PersonInfoActivity>());
            // The avatar counts as set once the token's ImageUrl points at the test service.
            Assert.True(AppHost.WaitFor(() => UserToken.CurrentToken.ImageUrl?.StartsWith(TestDevice.Server.BaseUrl) == true));

            var uploaded = System.IO.Path.GetTempFileName();
            using (var web = new WebClient()) web.DownloadFile(UserToken.CurrentToken.ImageUrl, uploaded);
            // The upload is cropped to a square on the shorter side, so 640x480 comes back as
            // 480x480.
            Assert.Equal(new[] { 480, 480 }, ImageUtils.GetImageSize(uploaded));
            var fresh = (await Ok(new Request(Constants.SERVER_USER_CHECK_TOKEN))).ToObject<UserToken>();
            Assert.Equal(UserToken.CurrentToken.ImageUrl, fresh.ImageUrl);

            // a picture that is gone, or that cannot be read
            AppHost.Run(() => UserImageCropActivity.Start(AppHost.CurrentActivity, Gallery("gone.jpg")));
            // A path with no file behind it gives a toast and returns to the profile.
            Assert.True(AppHost.WaitFor(() => AppHost.Toasts.LastOrDefault() == "照片不存在或已删除" && AppHost.CurrentActivity is PersonInfoActivity));
            var broken = Gallery("broken.jpg");
            File.WriteAllText(broken, "not a picture");
            AppHost.Run(() => UserImageCropActivity.Start(AppHost.CurrentActivity, broken));
            Assert.True(AppHost.WaitFor(() => AppHost.Toasts.LastOrDefault() == "无法读取照片信息"));
            // A file that exists but cannot be decoded gives a different toast, and the cropper
            // stays open with saving off.
            Assert.False(Enabled("btn_save"));
        }

        [Fact]
        public async Task LogoutEndsTheSessionClearsTheLocalRowsAndShowsTheMainScreenLoggedOut()
        {
            // The first user is made only to be blacklisted. The second User call leaves "小李"
            // signed in.
            await User("13600100005", "老王");
            var other = UserToken.CurrentToken.Id;
            var me = await User("13600100004", "小李");
            var r = (await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { Tag = "代取快递", BlackUserId = other })).ToObject<DontLikeRequest.Result>();
            UserBadTag.Insert(r.BadTagId.Value, "代取快递", r.DateCreated);   // as the not-interested screen keeps them
            UserBlack.Insert(other);
            // The album row is written straight into the local table so that logout has one row in
            // each of the three tables to clear.
            Database.ExecuteNonQuery("insert into UserAlbum(Id, UserId, ImageUrl) values(@Id, @UserId, @Url)",
                new SqliteParameter("@Id", Guid.NewGuid().ToString()), new SqliteParameter("@UserId", me.Id.ToString()), new SqliteParameter("@Url", "http://127.0.0.1/a.jpg"));
            // Counts the rows of UserAlbum, UserBlack and UserBadTag, in that order.
            long[] Rows() => new[] { "UserAlbum", "UserBlack", "UserBadTag" }.Select(t => (long)Database.ExecuteScalar("select count(*) from " + t)).ToArray();
            Assert.Equal(new long[] { 1, 1, 1 }, Rows());
            // The app's r.k file is read before logout so it can be written back afterwards.
            var kept = File.ReadAllText(System.IO.Path.Combine(AppContext.AppFileDir, "r.k"));

            FromDrawer("UserBox");
            Tap("btn_exit");
            Assert.Equal("确定要退出此账号吗？", Text("text"));
            Tap("confirm");
            // Logout leaves only MainActivity open.
            Assert.True(AppHost.WaitFor(() => AppHost.Activities.Count == 1 && AppHost.CurrentActivity is MainActivity));
            Assert.False(UserToken.CurrentToken.IsValid);
            Assert.Equal(new long[] { 0, 0, 0 }, Rows());
            Tap("ActionUser");
            Assert.Equal("登录", Text("UserBox"));

            // the token the device had is no longer taken by the service
            File.WriteAllText(System.IO.Path.Combine(AppContext.AppFileDir, "r.k"), kept);
            TestDevice.Restart();
            Assert.Equal(Response.ServerErrorType.UnLogin, (await new RequestPaging(Constants.SERVER_USER_ALBUMS).PostAsyncWait()).ErrorType);
        }

        [Fact]
        public async Task TheProfileClosesWhenTheSessionEndsElsewhere()
        {
            await User("13600100006", "小周");
            FromDrawer("UserBox");
            Assert.True(On<PersonInfoActivity>());
            await Ok(new Request(Constants.SERVER_USER_LOGOUT));   // the service no longer takes this device's token
            // Confirming the birthday sends a request, and the service answers it as for a session
            // ended elsewhere. That closes the profile and opens the login screen with the toast
            // below.
            Tap("ib_user_birthday");
            Tap("confirm");
            Assert.True(AppHost.WaitFor(() => !AppHost.Activities.Any(a => a is PersonInfoActivity) && AppHost.CurrentActivity is LoginActivity));
            Assert.Contains("您的账号已在其他设备登录，请重新登录", AppHost.Toasts);
        }

        [Fact]
        public async Task AlbumAddsPicturesRetriesAFailedOneSetsTheCoverAndDeletes()
        {
            await User("13600100007", "小吴");
            // broken.jpg is newest, with age 0, then b.jpg and a.jpg, so it is first in the
            // picker. It cannot be read yet, so its upload fails.
            var broken = Gallery("broken.jpg");
            File.WriteAllText(broken, "not yet a picture");
            Picture("a.jpg", 300, 200, 2);
            Picture("b.jpg", 200, 300, 1);
            FromDrawer("UserAlbum");
            Assert.True(On<UserAlbumActivity>());
            Tap("mAddImageButton");
            Assert.True(On<LocalImageActivity>());
            foreach (var row in new[] { 1, 2, 3 }) Tap("id_recyclerview#" + row + "/check");   // broken (newest) first: it lands in cell 0
            // Saving the three picks returns to the album, which starts uploading them in cells 0
            // to 2.
            AppHost.ChooseMenu("action_save");
            Assert.True(On<UserAlbumActivity>());
            // Reads up to 15 of the signed-in user's album pictures from the service.
            async Task<List<Mobile.User.UserAlbum>> Album() => (await Ok(new RequestPaging(Constants.SERVER_USER_ALBUMS) { StartRowIndex = 0, MaxRowNum = 15 })).ToObject<List<Mobile.User.UserAlbum>>();
            // No cell shows upload text once every upload has finished or failed. The service then
            // holds two pictures, and broken.jpg's cell stays failed.
            Assert.True(AppHost.WaitFor(() => Enumerable.Range(0, 3).All(i => AppHost.Find("mRecyclerView#" + i + "/mUploadTextView") == null)));
            Assert.Equal(2, (await Album()).Count);

            // the failed cell is tapped once its picture can be read: it is uploaded then
            File.Copy(Picture("c.jpg", 100, 100, 3), broken, true);
            Tap("mRecyclerView#0");
            // Until is used because the service's count must be polled off the UI thread.
            Assert.True(await Until(async () => (await Album()).Count == 3));

            // a freshly uploaded picture opens in the viewer from its local file
            Tap("mRecyclerView#1");
            Assert.True(On<ImageViewerActivity>());
            // The viewer is open once its image view holds a drawable.
            Assert.True(AppHost.WaitFor(() => AppHost.Find("id_imageview") is ImageView v && v.Drawable != null));
            AppHost.Back();
            Assert.True(On<UserAlbumActivity>());

            // A long press opens the cell's menu. Setting the cover adds the cover label to the
            // cell, and the service then marks exactly one picture IsDefault.
            LongPress("mRecyclerView#2");
            Tap("\"设置为封面\"");
            Assert.Equal("确定要将选定的照片设置成封面吗？", Text("text"));
            Tap("confirm");
            Assert.True(AppHost.WaitFor(() => AppHost.Find("mRecyclerView#2/mDefaultImageTextView") != null));
            Assert.Equal(1, (await Album()).Count(a => a.IsDefault));
            LongPress("mRecyclerView#2");
            Tap("\"取消封面\"");
            Tap("confirm");
            Assert.True(AppHost.WaitFor(() => AppHost.Find("mRecyclerView#2/mDefaultImageTextView") == null));
            Assert.Equal(0, (await Album()).Count(a => a.IsDefault));

            // Choosing delete from the menu starts selection mode with the long-pressed cell
            // selected. Tapping that cell again unselects it, so delete only shows the "please
            // select" toast.
            LongPress("mRecyclerView#0");
            Tap("\"从相册中删除\"");
            Assert.Equal("已选择 (1)", Title());
            Tap("mRecyclerView#0");
            AppHost.ChooseMenu("action_delete");
            Assert.Equal("请选择要删除的照片", AppHost.Toasts.Last());
            // Select all, delete and confirm leave the service with no pictures and the screen
            // showing its empty view.
            AppHost.ChooseMenu("action_select_all");
            AppHost.ChooseMenu("action_delete");
            Assert.Equal("确定要删除选定的照片吗？", Text("text"));
            Tap("confirm");
            Assert.True(AppHost.WaitFor(() => AppHost.Find("mEmptyView") != null));
            Assert.Empty(await Album());
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public async Task AlbumPagesOnPastADeleteAndAnUploadKeepsToItsPictureWhenAnotherIsDeletedMeanwhile()
        {
            await User("13600100303", "小韩");
            // One picture is uploaded from a file, then its URL is added 16 more times, for 17
            // pictures with no further uploads.
            var first = new AddUserAlbumRequest(Constants.SERVER_USER_ALBUM_ADD);
            first.AddImage(Picture("album.jpg", 200, 200, 5));
            var url = (await Ok(first)).ToObject<Mobile.User.UserAlbum>().ImageUrl;
            for (var i = 0; i < 16; i++) await Ok(new AddUserAlbumRequest(Constants.SERVER_USER_ALBUM_ADD) { ImageUrl = url });
            async Task<int> Album() => (await Ok(new RequestPaging(Constants.SERVER_USER_ALBUMS) { StartRowIndex = 0, MaxRowNum = 100 })).ToObject<List<Mobile.User.UserAlbum>>().Count;
            AppHost.VisibleRows = 3;   // three rows of three pictures: the page left after the delete fills more than the screen
            FromDrawer("UserAlbum");
            // The first page fills cells 0 to 14.
            Assert.True(AppHost.WaitFor(() => AppHost.Find("mRecyclerView#14/mImageView") != null));
            // The long press selects cell 0 and the tap adds cell 1, so two pictures are deleted.
            // That leaves 13 cells on screen and 15 on the service.
            LongPress("mRecyclerView#0");
            Tap("\"从相册中删除\"");
            Tap("mRecyclerView#1");
            AppHost.ChooseMenu("action_delete");
            Tap("confirm");
            Assert.True(AppHost.WaitFor(() => AppHost.Find("mRecyclerView#13/mImageView") == null));
            // Scrolling on must fetch the two pictures after the 13 still shown, neither skipping
            // nor repeating any. Cell 14 then appears.
            AppHost.ScrollToEnd(AppHost.Find("mRecyclerView"));
            Assert.True(AppHost.WaitFor(() => AppHost.Find("mRecyclerView#14/mImageView") != null));   // the 15 the service has left

            // the second of two new pictures is deleted while the first one's upload is held
            Picture("new1.jpg", 120, 90, 2);
            Picture("new2.jpg", 90, 120, 1);
            // Album uploads are held until release is called. The finally block lets them go even
            // if an assert fails.
            var release = TestDevice.Hold(q => q.RequestUri.AbsolutePath.StartsWith("/user/album-add"));
            try
            {
                AppHost.ChooseMenu("action_add");
                Assert.True(On<LocalImageActivity>());
                // new2.jpg is newer, so it is picked from row 1 and new1.jpg from row 2.
                foreach (var row in new[] { 1, 2 }) Tap("id_recyclerview#" + row + "/check");
                AppHost.ChooseMenu("action_save");
                Assert.True(Shows("mRecyclerView#1/mUploadTextView", "等待上传......"));
                // Cell 1 is still waiting to upload when it is deleted.
                LongPress("mRecyclerView#1");
                Tap("\"从相册中删除\"");
                AppHost.ChooseMenu("action_delete");
                Tap("confirm");
                Assert.True(AppHost.WaitFor(() => AppHost.Find("mRecyclerView#1/mUploadTextView") == null));
            }
            finally { release(); }
            // Once released, the held upload finishes and no cell shows upload text.
            Assert.True(AppHost.WaitFor(() => AppHost.Find("mRecyclerView#0/mUploadTextView") == null && AppHost.Find("mRecyclerView#1/mUploadTextView") == null));
            // 15 left before plus the one upload that went through makes 16. The deleted picture
            // never reached the service.
            Assert.Equal(16, await Album());
            Tap("mRecyclerView#1");   // the picture now in the deleted one's cell is the service's, and opens
            Assert.True(On<ImageViewerActivity>());
            Assert.Empty(AppHost.Errors);
        }

        /// <summary>The row of a list whose view shows a text.</summary>
        static string Row(string list, string id, string text) => AppHost.Run(() =>
            Enumerable.Range(0, 20).Select(i => list + "#" + i).FirstOrDefault(r => (AppHost.Find(r + "/" + id) as TextView)?.Text == text));

        [Fact]
        public async Task DislikedTagsShowTheirCountsHereAndADeletedOneGoesFromServiceAndDevice()
        {
            // this device is where the tasks are (an area other tests leave alone)
            AMapLocationClient.DeviceLocation = new AMapLocation { Latitude = 31.2374, Longitude = 121.4799, Province = "上海市", City = "上海市", CityCode = "021", District = "黄浦区", AdCode = "310101", Street = "南京东路", StreetNum = "1号", PoiName = "南京路步行街" };
            await User("13600100008", "老赵");
            // Three tasks are posted near the device, two tagged "帮忙搬家" and one "代取快递", before
            // "小郑" signs in to dislike both tags.
            await Post("帮忙搬家");
            await Post("帮忙搬家");
            await Post("代取快递");
            await User("13600100009", "小郑");
            foreach (var tag in new[] { "帮忙搬家", "代取快递" })
            {
                var r = (await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { Tag = tag })).ToObject<DontLikeRequest.Result>();
                UserBadTag.Insert(r.BadTagId.Value, tag, r.DateCreated);   // as the not-interested screen keeps them
            }
            FromDrawer("UserBadTag");
            Assert.True(On<UserBadTagActivity>());
            Assert.True(AppHost.WaitFor(() => Row("User_BlackList_ListView", "User_BadTag_Item_TextView", "帮忙搬家") != null));
            var moving = Row("User_BlackList_ListView", "User_BadTag_Item_TextView", "帮忙搬家");
            // Each row counts the nearby calls with its tag: 2 and 1 here.
            Assert.True(Shows(moving + "/User_BadTag_Item_Num", "附近约有2个呼叫"));
            Assert.True(Shows(Row("User_BlackList_ListView", "User_BadTag_Item_TextView", "代取快递") + "/User_BadTag_Item_Num", "附近约有1个呼叫"));

            // The long press selects the row and a tap unselects it, so the title reads 0 and
            // delete only shows the toast.
            LongPress(moving);
            Assert.Equal("已选择 (1)", Title());
            Tap(moving);
            Assert.Equal("已选择 (0)", Title());
            AppHost.ChooseMenu("Actionbar_DeleteMenu");
            Assert.Equal("请选择要删除的项", AppHost.Toasts.Last());
            // Here delete runs with no confirm dialog once a row is selected. Selection mode then
            // ends and the title goes back to "不感兴趣的".
            Tap(moving);
            AppHost.ChooseMenu("Actionbar_DeleteMenu");
            Assert.True(AppHost.WaitFor(() => Row("User_BlackList_ListView", "User_BadTag_Item_TextView", "帮忙搬家") == null && Title() == "不感兴趣的"));
            Assert.NotNull(Row("User_BlackList_ListView", "User_BadTag_Item_TextView", "代取快递"));
            // The tag must be gone both from the service's list and from the local table.
            Assert.Equal(new[] { "代取快递" }, (await Ok(new Request(Constants.SERVER_USER_BADTAG))).ToObject<List<UserBadTag>>().Select(t => t.Tag));
            Assert.False(UserBadTag.Exists("帮忙搬家"));
            Assert.True(UserBadTag.Exists("代取快递"));
        }

        [Fact]
        public async Task BlacklistOpensAUserAndAnUnblockedOneGoesFromServiceAndDevice()
        {
            // Both users to block are made first. "小褚" signs in last and blocks them on the
            // service and in the local table.
            var blocked = new[] { (await User("13600100010", "老冯")).Id, (await User("13600100011", "老陈")).Id };
            await User("13600100012", "小褚");
            foreach (var id in blocked)
            {
                await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { BlackUserId = id });
                Mobile.User.UserBlack.Insert(id);
            }
            FromDrawer("UserBlacks");
            Assert.True(On<UserBlackActivity>());
            Assert.True(AppHost.WaitFor(() => Row("User_BlackList_ListView", "User_BlackList_Item_TextView", "老陈") != null));
            // Tapping a row opens that user's detail screen.
            Tap(Row("User_BlackList_ListView", "User_BlackList_Item_TextView", "老冯"));
            Assert.True(On<UserDetailActivity>());
            Assert.True(Shows("nick_name", "老冯"));
            AppHost.Back();
            Assert.True(On<UserBlackActivity>());

            // Select all makes the count 2, and tapping "老陈" unselects it, so only "老冯" is
            // deleted.
            LongPress(Row("User_BlackList_ListView", "User_BlackList_Item_TextView", "老陈"));
            AppHost.ChooseMenu("Actionbar_SelectAll");
            Assert.Equal("已选择 (2)", Title());
            Tap(Row("User_BlackList_ListView", "User_BlackList_Item_TextView", "老陈"));
            AppHost.ChooseMenu("Actionbar_DeleteMenu");
            Assert.True(AppHost.WaitFor(() => Row("User_BlackList_ListView", "User_BlackList_Item_TextView", "老冯") == null && Title() == "黑名单"));
            Assert.NotNull(Row("User_BlackList_ListView", "User_BlackList_Item_TextView", "老陈"));
            // Reads up to 20 of the signed-in user's blacklist rows back from the service.
            var left = (await Ok(new RequestPaging(Constants.SERVER_USER_BLACKUSER) { StartRowIndex = 0, MaxRowNum = 20 })).ToObject<List<Mobile.User.UserBlack>>();
            Assert.Equal(new[] { blocked[1] }, left.Select(b => b.BlackId));
            Assert.False(Mobile.User.UserBlack.Exists(blocked[0]));
            Assert.True(Mobile.User.UserBlack.Exists(blocked[1]));
        }

        [Fact]
        public async Task BlacklistPagesOnAfterTheRowsLeftByADeleteAndAsksAgainForAFailedPage()
        {
            var blocked = new List<Guid>();
            // The users get phones ending 200 to 222 and names 用户0 to 用户22.
            for (var i = 0; i < 23; i++) blocked.Add((await User("136001002" + i.ToString("00"), "用户" + i)).Id);
            await User("13600100299", "小卫");
            // These users are blocked on the service only, so the list comes from the service.
            foreach (var id in blocked) await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { BlackUserId = id });
            FromDrawer("UserBlacks");
            // Newest first with 20 a page puts 用户22 in row 0 and 用户3 in row 19.
            Assert.True(Shows("User_BlackList_ListView#19/User_BlackList_Item_TextView", "用户3"));   // newest first, 20 a page
            // Rows 0 and 1, 用户22 and 用户21, are deleted, which moves 用户20 to the top and leaves 18
            // rows.
            LongPress("User_BlackList_ListView#0");
            Tap("User_BlackList_ListView#1");
            AppHost.ChooseMenu("Actionbar_DeleteMenu");
            Assert.True(Shows("User_BlackList_ListView#0/User_BlackList_Item_TextView", "用户20"));

            // Scrolling to the end with the device offline makes the next page fail, and the
            // footer asks for a retry.
            TestDevice.Offline(() =>
            {
                AppHost.ScrollToEnd(AppHost.Find("User_BlackList_ListView"));
                Assert.True(Shows("prefrence_load_textview", "加载失败，点击重试"));
            });
            Tap("User_BlackList_ListView#18");   // the footer under the 18 rows left
            // The retried page comes from after the 18 rows left and appends 用户2, 用户1 and 用户0 in
            // rows 18 to 20. None is skipped or repeated.
            Assert.True(Shows("User_BlackList_ListView#20/User_BlackList_Item_TextView", "用户0"));
            Assert.Equal("用户2", Text("User_BlackList_ListView#18/User_BlackList_Item_TextView"));
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public async Task DislikedTagsPageOnWithTheCountsOfATagThatIsOnBothPages()
        {
            AMapLocationClient.DeviceLocation = new AMapLocation { Latitude = 31.2374, Longitude = 121.4799, Province = "上海市", City = "上海市", CityCode = "021", District = "黄浦区", AdCode = "310101", Street = "南京东路", StreetNum = "1号", PoiName = "南京路步行街" };
            await User("13600100301", "老蒋");
            // One task near the device carries "取干洗衣物", so that tag's count is 1.
            await Post("取干洗衣物");
            await User("13600100302", "小沈");
            var now = DateTime.Now;
            for (var i = 0; i < 22; i++)   // a tag kept twice, the second time on the next page
                UserBadTag.Insert(Guid.NewGuid(), i == 0 || i == 20 ? "陪练口语" : i == 21 ? "取干洗衣物" : "标签" + i, now.AddMinutes(-i));
            FromDrawer("UserBadTag");
            // Row 0 is the newest, "陪练口语", with no task near the device.
            Assert.True(Shows("User_BlackList_ListView#0/User_BadTag_Item_Num", "附近约有0个呼叫"));
            AppHost.ScrollToEnd(AppHost.Find("User_BlackList_ListView"));
            // Row 21 is there only after the list pages on. It is the oldest tag and must still
            // show its count of 1.
            Assert.True(Shows("User_BlackList_ListView#21/User_BadTag_Item_TextView", "取干洗衣物"));
            Assert.True(Shows("User_BlackList_ListView#21/User_BadTag_Item_Num", "附近约有1个呼叫"));
        }

        [Fact]
        public async Task AnotherUsersTasksOrdersAndAlbumPageFromTheirProfile()
        {
            await User("13600100013", "小孙");
            // "小孙" posts two tasks. "老钱" then accepts both and posts 11 tasks of his own.
            var won = await Post("修电脑");
            var lost = await Post("遛狗");
            var ta = await User("13600100014", "老钱");
            for (var i = 1; i <= 11; i++) await Post("呼叫" + i);
            foreach (var task in new[] { won, lost }) await Ok(new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { TaskId = task, Amount = -1, Content = "" });
            var first = new AddUserAlbumRequest(Constants.SERVER_USER_ALBUM_ADD);
            first.AddImage(Picture("ta.jpg", 200, 200));
            var url = (await Ok(first)).ToObject<Mobile.User.UserAlbum>().ImageUrl;
            for (var i = 0; i < 15; i++) await Ok(new AddUserAlbumRequest(Constants.SERVER_USER_ALBUM_ADD) { ImageUrl = url });
            TestDevice.SignIn("13600100013");
            // Back as "小孙", one accepted task is assigned to "老钱". That makes his count "1/2", one
            // success out of two accepted.
            await Ok(new TaskAssignRequest(Constants.SERVER_TASK_ASSIGN) { TaskId = won, AccepterId = ta.Id });

            TestDevice.StartApp();
            AppHost.Run(() => UserDetailActivity.Start(AppHost.CurrentActivity, ta.Id));
            Assert.True(On<UserDetailActivity>());
            Assert.True(Shows("accepted_num", "1/2"));

            Tap("item_task");
            Assert.True(On<TATaskActivity>());
            // Newest first, row 0 is "呼叫11". Row 10 is missing until the list is scrolled to its
            // end, when "呼叫1" loads there.
            Assert.True(Shows("task_list#0/task_title", "呼叫11"));
            Assert.Null(AppHost.Find("task_list#10/task_title"));
            AppHost.ScrollToEnd(AppHost.Find("task_list"));
            Assert.True(Shows("task_list#10/task_title", "呼叫1"));
            Tap("task_list#0");
            Assert.True(On<Mobile.Android.App.Tasks.TaskDetailActivity>());
            AppHost.Back();
            AppHost.Back();

            Tap("item_accepted");
            Assert.True(On<TAAcceptedTaskActivity>());
            Assert.Equal(("接单数：2", "成交量：1"), (Text("text_acceptedNum"), Text("text_acceptedSuccNum")));
            Assert.True(AppHost.WaitFor(() => Row("list_TaskApply", "text_title", "遛狗") != null && Row("list_TaskApply", "text_title", "修电脑") != null));
            // With only successes shown, "遛狗" drops out and the assigned "修电脑" is left first.
            AppHost.Check(AppHost.Find("checkbox_SuccessOnly"), true);
            Assert.True(AppHost.WaitFor(() => Row("list_TaskApply", "text_title", "遛狗") == null && Text("list_TaskApply#0/text_title") == "修电脑"));
            Assert.Equal("接单人：老钱", Text("list_TaskApply#0/text_accepterName"));
            // the filter is set and cleared again while its load is held: its late answer does not come into the list
            var successOnly = AppHost.Find("checkbox_SuccessOnly");
            // Holds every request whose body asks for successes only, reading the request body to
            // check.
            var release = TestDevice.Hold(q => q.Content?.ReadAsStringAsync().Result.Contains("\"IsSuccessOnly\":true") == true);
            try
            {
                // Off, on and off again: the last state is unfiltered, so the held answer for "on"
                // must not replace the list.
                AppHost.Check(successOnly, false);
                AppHost.Check(successOnly, true);
                AppHost.Check(successOnly, false);
                Assert.True(AppHost.WaitFor(() => AppHost.Find("view_loading") == null && Row("list_TaskApply", "text_title", "遛狗") != null));
            }
            finally { release(); }
            // Checked again after the hold is released, when the late answer has had its chance to
            // arrive.
            Assert.NotNull(Row("list_TaskApply", "text_title", "遛狗"));
            AppHost.Back();

            AppHost.VisibleRows = 5;   // a screen of five rows of three pictures: the first page (15) and the list's ends fill more than it
            Tap("item_album");
            Assert.True(On<TAAlbumActivity>());
            // Sixteen pictures: the first page fills cells 0 to 14, and cell 15 appears only after
            // scrolling to the end.
            Assert.True(AppHost.WaitFor(() => AppHost.Find("recyclerView#14/content") != null));
            Assert.Null(AppHost.Find("recyclerView#15/content"));
            AppHost.ScrollToEnd(AppHost.Find("recyclerView"));
            Assert.True(AppHost.WaitFor(() => AppHost.Find("recyclerView#15/content") != null));
            Tap("recyclerView#15");
            Assert.True(On<ImageViewerActivity>());
            Assert.Empty(AppHost.Errors);
        }
    }
}
