/*
 * Holds the values the app shares: SDK credentials, string keys, image sizes, notification ids and
 * server addresses. The const members are fixed when the code is built. Each address is joined
 * once from a base URL read from the environment, before the first address is read.
 */
namespace Helper.Mobile
{
    /// <summary>
    /// Compile-time constants. Every assembly that reads a const embeds its value when built, so
    /// changing one here also needs those assemblies rebuilt; the service addresses are not const.
    /// </summary>
    public sealed class Constants
    {
        #region 第三方SDK参数
        /// <summary>
        /// The id, key and secret are three plain strings of the same type, so the compiler cannot
        /// catch code that passes them to the wrong slot.
        /// </summary>
        public const string GETUI_APPID = "YOUR_GETUI_APPID";
        public const string GETUI_APPKEY = "YOUR_GETUI_APPKEY";
        public const string GETUI_APPSECRET = "YOUR_GETUI_APPSECRET";
        /// <summary>
        /// A separate key for a different SDK, kept beside the three above only because all four
        /// are credentials.
        /// </summary>
        public const string AMAP_API_KEY = "YOUR_AMAP_API_KEY";
        #endregion

        #region 系统参数
        /// <summary>
        /// Eight key strings share the "extra." prefix. Each text must stay distinct from the
        /// others, because a store keyed by text keeps one value per key, and two names with the
        /// same text would overwrite each other.
        /// </summary>
        public const string EXTRA_DATA = "extra.data";
        public const string EXTRA_ID = "extra.id";
        public const string EXTRA_TEXT = "extra.text";
        public const string EXTRA_TIME = "extra.time";
        public const string EXTRA_VALUE = "extra.value";
        /// <summary>
        /// The numbered keys differ only in their last segment, so "extra.value.1" to
        /// "extra.value.3" are three separate keys beside "extra.value".
        /// </summary>
        public const string EXTRA_VALUE_1 = "extra.value.1";
        public const string EXTRA_VALUE_2 = "extra.value.2";
        public const string EXTRA_VALUE_3 = "extra.value.3";

        /// <summary>
        /// USER_IMAGE_SIZE is 100 and ALBUM_IMAGE_SIZE is 240, so album images use the larger size.
        /// No unit is carried in the type, so every reader applies its own.
        /// </summary>
        public const int USER_IMAGE_SIZE = 100;
        public const int ALBUM_IMAGE_SIZE = 240;
        /// <summary>
        /// The two upload limits, 200 and 1080, are independent numbers, and nothing here ties one
        /// to the other.
        /// </summary>
        public const int IMAGE_UPLOAD_MAX_BYTES = 200;
        public const int IMAGE_UPLOAD_MAX_PIXELS = 1080;

        /// <summary>
        /// TASK_IMAGE_SIZE_SINGLE, at 300, is larger than the default of 200.
        /// </summary>
        public const int TASK_IMAGE_SIZE_SINGLE = 300;
        public const int TASK_IMAGE_SIZE_DEFAULT = 200;

        /// <summary>
        /// The font-size values are strings, not numbers: LARGE is "0" and NORMAL is "1". A
        /// comparison must use these constants rather than assume that zero means normal.
        /// </summary>
        public const string KEY_FONT_SIZE = "font-size";
        public const string FONT_SIZE_LARGE = "0";
        public const string FONT_SIZE_NORMAL = "1";

        public const string KEY_DEVICE_ID = "device-id";
        public const string KEY_DEVICE_MODEL = "device-model";
        /// <summary>
        /// Unlike the hyphenated keys around them, these two use underscores. The text is the key
        /// itself, so only the constant name can change without changing which key is meant.
        /// </summary>
        public const string KEY_PUSH_CLIENT_ID = "app_pushid";
        public const string KEY_PUSH_DEVICE_TOKEN = "app_push_device_token";
        public const string KEY_APP_NEW_VERSION = "app-new-version";

        /// <summary>
        /// This is the standard MIME type of an Android package (.apk) file.
        /// </summary>
        public const string APK_MIME_TYPE = "application/vnd.android.package-archive";
        /// <summary>
        /// The three notification strings share one prefix and differ only in their last segment.
        /// </summary>
        public const string NOTIFICATION_ACTION = "notificatoin.action.com.taskhelp";
        public const string NOTIFICATION_MESSAGE_TYPE = "notificatoin.message.type";
        public const string NOTIFICATION_MESSAGE_ID = "notificatoin.message.id";

        /// <summary>
        /// There are four distinct ids, 1 to 4. A new kind needs a number not already used here to
        /// stay distinct from these.
        /// </summary>
        public const int NOTIFICATION_ID_SYS = 1;
        public const int NOTIFICATION_ID_TASK_ASSIGN = 2;
        public const int NOTIFICATION_ID_TASK_ACCEPT = 3;
        public const int NOTIFICATION_ID_TASK_COMMENT = 4;
        #endregion

        #region 网关地址
        /// <summary>
        /// Every endpoint below is SERVER plus a path, joined when the class loads; SERVER is read
        /// once from the environment variable HELPER_SERVER, so changing it moves them all.
        /// </summary>
        public static readonly string SERVER = System.Environment.GetEnvironmentVariable("HELPER_SERVER") ?? "https://api.taskhelp.example";
        /// <summary>
        /// SERVER_WEB holds the same text as SERVER. Static field initializers run in the order
        /// they are written, so SERVER must stay above every field that concatenates it. If it were
        /// moved below, those fields would see null, and in C# null plus a string gives just the
        /// string, such as "/basic/log/".
        /// </summary>
        public static readonly string SERVER_WEB = SERVER;

        // 常规服务
        public static readonly string SERVER_BASIC_LOG = SERVER + "/basic/log/";
        /// <summary>
        /// The join is plain concatenation with no check, so a HELPER_SERVER value that ends in "/"
        /// yields a double slash before "basic".
        /// </summary>
        public static readonly string SERVER_BASIC_APP_VERSION = SERVER + "/basic/lastversion/";
        public static readonly string SERVER_BASIC_MESSAGE_RECEIVED = SERVER + "/basic/messagereceived/";
        public static readonly string SERVER_BASIC_COMPLAINT = SERVER + "/basic/complaint/";
        /// <summary>
        /// The upload address sits at the root path "/upload/", not under "/basic/", although it is
        /// grouped here.
        /// </summary>
        public static readonly string SERVER_BASIC_FILE_UPLOAD = SERVER + "/upload/";

        // web-view
        public static readonly string SERVER_BASIC_HELP_ABILITY = SERVER + "/webview/ability/";
        /// <summary>
        /// Both pages sit under "/webview/" and are built from SERVER, not from SERVER_WEB.
        /// </summary>
        public static readonly string SERVER_BASIC_ABOUT_US = SERVER + "/webview/aboutus/";

        // 用户服务
        public static readonly string SERVER_USER_BIND_PUSH_CLIENT_ID = SERVER + "/user/pushclientid/";
        public static readonly string SERVER_USER_LOCATION = SERVER + "/user/location/";
        public static readonly string SERVER_USER_CHECK_TOKEN = SERVER + "/user/checktoken/";
        public static readonly string SERVER_USER_LOGIN = SERVER + "/user/login/";
        public static readonly string SERVER_USER_LOGIN_CHECK_CODE = SERVER + "/user/login-checkcode/";
        public static readonly string SERVER_USER_NEWUSER = SERVER + "/user/newuser/";
        public static readonly string SERVER_USER_LOGOUT = SERVER + "/user/logout/";
        public static readonly string SERVER_USER_UPDATER = SERVER + "/user/updater/";
        public static readonly string SERVER_USER_UPDATE_PHONE_CHECKCODE = SERVER + "/user/updatecheckcode/";
        public static readonly string SERVER_USER_DETAIL = SERVER + "/user/detail/";

        /// <summary>
        /// TA_ALBUMS and USER_ALBUMS are different paths, "/user/ta-albums/" and "/user/albums/".
        /// The TA_TASK pair below follows the same split.
        /// </summary>
        public static readonly string SERVER_TA_ALBUMS = SERVER + "/user/ta-albums/";
        public static readonly string SERVER_USER_ALBUMS = SERVER + "/user/albums/";
        public static readonly string SERVER_USER_ALBUM_ADD = SERVER + "/user/album-add/";
        public static readonly string SERVER_USER_ALBUM_DELETE = SERVER + "/user/album-delete/";
        public static readonly string SERVER_USER_ALBUM_DEFAULT  = SERVER + "/user/album-default/";
        public static readonly string SERVER_USER_ALBUM_DEFAULT_CLEAR = SERVER + "/user/album-default-clear/";

        public static readonly string SERVER_USER_SYNC_MESSAGE_TASK = SERVER + "/user/sync-taskmsg/";
        public static readonly string SERVER_USER_SYNC_MESSAGE_SYSTEM = SERVER + "/user/sync-sysmsg";

        public static readonly string SERVER_USER_TASK = SERVER + "/user/task/";
        public static readonly string SERVER_USER_TASK_ACCEPTED = SERVER + "/user/task-accepted/";
        public static readonly string SERVER_USER_TASK_NOTIFY = SERVER + "/user/task-notify/";
        public static readonly string SERVER_USER_TA_TASK = SERVER + "/user/ta-task/";
        public static readonly string SERVER_USER_TA_TASK_ACCEPTED = SERVER + "/user/ta-task-accepted/";

        public static readonly string SERVER_USER_DONT_LIKE = SERVER + "/user/dontlike/";

        public static readonly string SERVER_USER_BADTAG = SERVER + "/user/badtags/";
        public static readonly string SERVER_USER_BADTAG_DELETE = SERVER + "/user/badtag-delete/";

        public static readonly string SERVER_USER_BLACKUSER = SERVER + "/user/blackusers/";
        public static readonly string SERVER_USER_BLACKUSER_DELETE = SERVER + "/user/blackuser-delete/";

        // 任务服务
        public static readonly string SERVER_TASK_LIST = SERVER + "/task/";
        /// <summary>
        /// SERVER_TASK_LIST is the bare "/task/" prefix that every other task address extends with
        /// one more segment.
        /// </summary>
        public static readonly string SERVER_TASK_NEW = SERVER + "/task/newtask/";
        public static readonly string SERVER_TASK_FIND_HELPER = SERVER + "/task/findhelper/";
        public static readonly string SERVER_TASK_DETAIL = SERVER + "/task/detail/";
        public static readonly string SERVER_TASK_COMMENT = SERVER + "/task/comment/";
        public static readonly string SERVER_TASK_COMMENT_LIST = SERVER + "/task/comment-list/";
        public static readonly string SERVER_TASK_ACCEPT = SERVER + "/task/accept/";
        public static readonly string SERVER_TASK_ASSIGN = SERVER + "/task/assign/";
        public static readonly string SERVER_TASK_DELETE = SERVER + "/task/delete/";
        public static readonly string SERVER_TASK_EXPEND_EXPIRES = SERVER + "/task/expend-expires-time/";
        public static readonly string SERVER_TASK_TAG_COUNT = SERVER + "/task/tag-count/";
        #endregion
    }
}
