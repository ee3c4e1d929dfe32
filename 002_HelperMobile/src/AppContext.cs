/*
 * Android application class that runs once at process start and also serves as a static source of
 * device, version, preference and directory data. OnCreate caches the package version, initializes
 * push and starts the location service if coarse location is already granted. It then uploads
 * leftover crash logs and hooks the unhandled-exception event. Crash handling appends a text
 * report to a .l file in AppLogDir and then calls PostLogs, which posts each .l file and deletes
 * it only after a successful response. Several getters fill a static field on first use from
 * SharedPreferences or the package manager, and computed device values are written back to the
 * same preferences file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Runtime;
using Helper.Mobile.Location;
using Helper.Mobile.User;
using Android.Telephony;
using Android.Net.Wifi;
using Android.OS;

namespace Helper.Mobile
{
    [Application(AllowBackup = true, Label = "@string/app_name", Icon = "@mipmap/ic_launcher",
   Persistent = true, SupportsRtl = true, HardwareAccelerated = true, LargeHeap = true, Debuggable = false, Theme = "@style/AppTheme")]
    public sealed class AppContext : Application
    {
        /// <summary>
        /// Process-wide caches; each stays empty until OnCreate or the matching lazy getter below
        /// fills it.
        /// </summary>
        private static int _versionCode;
        private static string _versionName;
        private static string _deviceModel;
        private static string _deviceId;

        /// <summary>
        /// Xamarin.Android needs this constructor to create the managed wrapper around the Java
        /// application object.
        /// </summary>
        public AppContext(IntPtr javaReference, JniHandleOwnership transfer)
           : base(javaReference, transfer)
        { }

        public override void OnCreate()
        {
            base.OnCreate();

            // Flags 0 asks only for basic package info. Caching it here lets VersionCode and
            // VersionName skip their own package-manager lookups.
            var packageInfo = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0);
            _versionCode = packageInfo.VersionCode;
            _versionName = packageInfo.VersionName;

            Com.Valbedor.Sdk.PushManager.Instance.Initialize(this);

            // HasPermissions only checks the current grant and calls back synchronously; it never
            // prompts. Without a prior grant, the location service is not started on this launch.
            AppUtils.HasPermissions(this, new string[] { Manifest.Permission.AccessCoarseLocation }, result =>
            {
                if (result)
                {
                    Location.LocationService.StartService(this);
                }
            });

            //投递异常日志
            PostLogs();
            // Removing before adding leaves exactly one subscription of this static handler even
            // if this code runs again.
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
        }

        private static void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // An exception another handler has already marked is not logged a second time. Handled
            // is set only after the report has been queued.
            if (e.Handled) { return; }
            HandleException(e.Exception);
            e.Handled = true;
        }

        /// <summary>
        /// 异常捕获过后，就可以进行相关的处理
        /// </summary>
        /// <param name="e"></param>
        public static void HandleException(Exception ex)
        {
            // A null exception produces no report and no log upload.
            if (ex == null) { return; }

            //写入文件
            var build = new StringBuilder();
            // The name is a second-resolution timestamp with the .l extension that PostLogs looks
            // for. Two crashes in the same second share one name, and FileMode.Append puts both
            // reports into that file.
            var fileName = Path.Combine(AppLogDir, DateTime.Now.ToString("yyyyMMddHHmmss.l"));
            // The report is built and written on a background task, so HandleException returns
            // before the file exists. The continuation has no condition, so PostLogs runs whether
            // or not the write succeeded.
            Task.Factory.StartNew(() =>
            {
                // Any failure while reading the report fields or writing the file is swallowed, so
                // that report may be missing. The continuation still uploads whatever .l files
                // already exist.
                try
                {
                    build.AppendFormat("异常信息：{0}", ex.GetBaseException().Message).AppendLine();
                    build.AppendFormat("设备类型：{0}", DeviceTypes.Android.ToString()).AppendLine();
                    build.AppendFormat("设备型号：{0}", DeviceModel).AppendLine();
                    build.AppendFormat("客户端版本：{0}({1})", VersionName, VersionCode).AppendLine();
                    build.AppendFormat("当前用户：{0}({1})", UserToken.CurrentToken.Phone, UserToken.CurrentToken.NickName).AppendLine();
                    build.AppendFormat("异常来源：{0}", ex.TargetSite).AppendLine();
                    build.AppendFormat("异常堆栈：{0}", ex.StackTrace).AppendLine();
                    using (var outStream = File.Open(fileName, FileMode.Append, FileAccess.Write))
                    {
                        var log = build.ToString();
                        var bytes = Encoding.UTF8.GetBytes(log);
                        outStream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch
                {
                    //这里发生异常暂时就不处理了
                }
            }).ContinueWith(x => PostLogs());
        }

        private static void PostLogs()
        {
            // Runs at startup and after each crash report. Any file whose upload fails stays on
            // disk and is sent again on the next call.
            var files = Directory.GetFiles(AppLogDir, "*.l").Where(x => x.EndsWith(".l", StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var fileName in files)
            {
                using (var inStream = File.OpenText(fileName))
                {
                    // The whole file text becomes the request's Value. The using block closes only
                    // the reader, and the post itself runs in the background.
                    var request = new Request<string>(Constants.SERVER_BASIC_LOG)
                    {
                        Value = inStream.ReadToEnd()
                    };
                    //上传日志
                    request.PostAsync(r =>
                    {
                        //上传成功后删除文件
                        if (r.IsSuccess)
                        {
                            // Only a successful response deletes the file, so a file is never
                            // removed before the server has accepted it.
                            File.Delete(fileName);
                        }
                    });
                }
            }
        }

        #region 设备/缓存目录信息

        /// <summary>
        /// 获取设备唯一ID
        /// </summary>
        public static string DeviceUnionId
        {
            get
            {
                // The id is resolved in this order: the in-memory cache, then the stored
                // KEY_DEVICE_ID preference, then a value derived from device identifiers, and
                // finally a random GUID if that derivation throws.
                if (DataValidator.IsNullOrBlank(_deviceId))
                {
                    _deviceId = GetLocalStorage(Constants.KEY_DEVICE_ID);
                    if (string.IsNullOrEmpty(_deviceId))
                    {
                        try
                        {
                            //获取Android设备唯一标识符方法
                            //DeviceId（IMEI）
                            //获取设备的DeviceId也就是设备的唯一标识。对于GSM手机来说就是IMEI码，对于CDMA手机来说我们MEID码或者ESN码。写入文件（Android/data/data/packageName/files）或者保存到sharepreference
                            var deviceId = "";
                            var macAddress = "";
                            //获取DeviceId，IMEI
                            TelephonyManager tm = (TelephonyManager)Application.Context.GetSystemService(Context.TelephonyService);
                            if (tm != null)
                            {
                                deviceId = tm.DeviceId;
                            }
                            // Each identifier is coalesced to empty, so a missing one only
                            // shortens the combined input instead of failing.
                            deviceId = deviceId ?? "";

                            //ANDROID_ID获取
                            //在设备的首次启动时，系统会随机生成一个64位的数字，并把这个数字以16进制字符串的形式保存下来，
                            //这个16进制的字符串就是ANDROID_ID，当设备被wipe后该值会被重置。不推荐使用
                            string androidID = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
                            androidID = androidID ?? "";

                            //伪造序列化serialNumber ,只ILD001这个值，不应传货真正意义上设备的编号
                            string serialNumber = "35" + //we make this look like a valid IMEI
                                Build.Board.Length % 10 +
                                Build.Brand.Length % 10 +
                                Build.CpuAbi.Length % 10 +
                                Build.Device.Length % 10 +
                                Build.Display.Length % 10 +
                                Build.Host.Length % 10 +
                                Build.Id.Length % 10 +
                                Build.Manufacturer.Length % 10 +
                                Build.Model.Length % 10 +
                                Build.Product.Length % 10 +
                                Build.Tags.Length % 10 +
                                Build.Type.Length % 10 +
                                Build.User.Length % 10;

                            //通过WIFI获取MAC地址唯一ID
                            //取得WifiManager对象 
                            WifiManager wifiManager = Application.Context.GetSystemService(Context.WifiService) as WifiManager;
                            if (wifiManager != null)
                            {
                                //取得WifiInfo对象 
                                var wifiInfo = wifiManager.ConnectionInfo;
                                //返回手机MAC地址 
                                macAddress = wifiInfo.MacAddress;
                            }
                            macAddress = macAddress ?? "";

                            // All four parts are concatenated and passed through MD5.Encrypt.
                            // Because the result is persisted below, later changes in any part,
                            // such as a MAC becoming readable, do not change the id.
                            _deviceId = MD5.Encrypt(deviceId + androidID + serialNumber + macAddress);
                        }
                        catch
                        {
                            // The fallback is random per install rather than tied to the hardware.
                            // It is still persisted, so it stays fixed until the app's preferences
                            // are cleared.
                            _deviceId = MD5.Encrypt(Guid.NewGuid().ToString());
                        }
                    }
                    // This also runs when the value came from storage, so every first resolution
                    // ends with the preference written.
                    SetLocalStorage(Constants.KEY_DEVICE_ID, _deviceId);
                }
                return _deviceId;
            }
        }

        /// <summary>
        /// 获取设备型号
        /// </summary>
        public static string DeviceModel
        {
            get
            {
                // The text is formatted as Manufacturer(Model) and stored once. From then on the
                // stored text is returned, even if the build values would now format differently.
                if (string.IsNullOrEmpty(_deviceModel))
                {
                    _deviceModel = GetLocalStorage(Constants.KEY_DEVICE_MODEL);
                    if (string.IsNullOrEmpty(_deviceModel))
                    {
                        _deviceModel = string.Format("{0}({1})", Build.Manufacturer, Build.Model);
                        SetLocalStorage(Constants.KEY_DEVICE_MODEL, _deviceModel);
                    }
                }
                return _deviceModel;
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLocalStorage(string key)
        {
            // Both storage helpers share one private preferences file named after the package. A
            // missing key reads as an empty string.
            return Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private).GetString(key, string.Empty);
        }

        /// <summary>
        /// 设定数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetLocalStorage(string key, string value)
        {
            // Commit writes synchronously, so the value is on disk when this returns.
            Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private).Edit().PutString(key, value).Commit();
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        public static int VersionCode
        {
            get
            {
                // A code below 1 counts as not loaded, so a package whose version code is 0
                // queries the package manager on every access.
                if (_versionCode < 1)
                {
                    _versionCode = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionCode;
                }
                return _versionCode;
            }
        }

        /// <summary>
        /// 获取版本
        /// </summary>
        public static string VersionName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_versionName))
                {
                    _versionName = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;
                }
                return _versionName;
            }
        }

        /// <summary>
        /// 文件存储目录
        /// </summary>
        public static string AppFileDir
        {
            get
            {
                return Application.Context.FilesDir.AbsolutePath;
            }
        }

        /// <summary>
        /// 获取创建目录
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string GetOrCreatDirectory(string name)
        {
            var dir = string.Empty;
            // External storage is used only when its state is "mounted", giving <external
            // root>/<package>/<name>. Otherwise dir stays empty and the folder is placed under the
            // internal cache directory instead.
            if ("mounted".Equals(Android.OS.Environment.ExternalStorageState))
            {
                dir = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Application.Context.PackageName, name);
            }
            if (string.IsNullOrWhiteSpace(dir))
            {
                dir = Path.Combine(Application.Context.CacheDir.AbsolutePath, name);
            }
            // Every property read checks for the folder and creates it, so callers can write into
            // the returned path immediately.
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }

        /// <summary>
        /// 临时文件保存目录
        /// </summary>
        public static string AppTempDir
        {
            get
            {
                return GetOrCreatDirectory("temp");
            }
        }

        /// <summary>
        /// 缓存目录
        /// </summary>
        public static string AppCacheDir
        {
            get
            {
                return GetOrCreatDirectory("cache");
            }
        }

        /// <summary>
        /// 图片缓存目录
        /// </summary>
        public static string AppImageCacheDir
        {
            get
            {
                return GetOrCreatDirectory("images");
            }
        }

        /// <summary>
        /// 获取App日志目录，当文件不存在时会自动创建，这是日志数据
        /// </summary>
        public static string AppLogDir
        {
            get
            {
                // Logs always live under internal files storage, not the external-or-cache choice.
                // HandleException and PostLogs therefore see the same folder whatever the mount
                // state.
                var logDir = Path.Combine(AppFileDir, "logs");
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }
                return logDir;
            }
        }

        /// <summary>
        /// App的下载目录
        /// </summary>
        public static string AppDownloadDir
        {
            get
            {
                return GetOrCreatDirectory("download");
            }
        }

        private static void ClearDirectory(string dir)
        {
            var allFiles = Directory.GetFiles(dir);
            // Only top-level files are deleted; subdirectories and their contents are left in
            // place.
            if (allFiles == null || allFiles.Length == 0) return;

            foreach (var file in allFiles)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// 清除临时文件目录
        /// </summary>
        public static void ClearTempDir()
        {
            ClearDirectory(AppTempDir);
        }

        /// <summary>
        /// 清除缓存目录
        /// </summary>
        public static void ClearCacheDir()
        {
            ClearDirectory(AppCacheDir);
        }

        /// <summary>
        /// 清除图片缓存目录
        /// </summary>
        public static void ClearImageCacheDir()
        {
            ClearDirectory(AppImageCacheDir);
        }


        public static string GetCacheSize()
        {
            // Sums the cache, image-cache and temp directories, including their subfolders.
            // Download and log folders are not counted.
            float cacheSize = 0;
            cacheSize += GetDirectoryFileSize(AppCacheDir);
            cacheSize += GetDirectoryFileSize(AppImageCacheDir);
            cacheSize += GetDirectoryFileSize(AppTempDir);

            // Each unit divides by 1024. For example, 512 bytes gives kb 0.5 and "512.00B", while
            // 3,145,728 bytes gives kb 3072, mb 3 and "3.00MB".
            var kb = cacheSize / 1024;
            if (kb < 1)
            {
                return string.Format("{0}B", cacheSize.ToString("f2"));
            }
            if (kb < 1024)
            {
                return string.Format("{0}KB", kb.ToString("f2"));
            }

            var mb = kb / 1024;
            if (mb < 1)
            {
                return string.Format("{0}KB", kb.ToString("f2"));
            }
            else if (mb >= 1024)
            {
                // At 1024 MB or more the size is shown in GB; for example, 2048 MB gives "2.00GB".
                return string.Format("{0}GB", (mb / 1024).ToString("f2"));
            }
            else
            {
                return string.Format("{0}MB", mb.ToString("f2"));
            }
        }

        /// <summary>
        /// 获取目录文件大小
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        public static long GetDirectoryFileSize(string directory)
        {
            // A missing directory counts as 0. Otherwise file lengths are summed, and each
            // subdirectory is added by recursion.
            if (!Directory.Exists(directory)) { return 0; }
            var dirInfo = Directory.GetFiles(directory).Select(item => new FileInfo(item));
            long len = dirInfo.Sum(x => x.Length);

            var dirs = Directory.GetDirectories(directory);
            if (dirs != null && dirs.Length > 0)
            {
                foreach (var current in dirs)
                {
                    len += GetDirectoryFileSize(current);
                }
            }
            return len;
        }
        #endregion
    }
}
