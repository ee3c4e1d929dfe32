/*
 * Static Android helpers with no shared state: permission checks, keyboard control, dp/pixel
 * conversion, view measuring, notifications, dialing, clipboard, asset reading and small
 * formatters. The permission helpers answer synchronously through a callback and never request
 * permissions themselves. The activity does the requesting and passes the grant results to
 * OnRequestPermissionResults. Most other methods reach system services through
 * Application.Context, so they need no activity.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using System;
using System.IO;
using System.Linq;

namespace Helper.Mobile
{
    public static class AppUtils
    {
        /// <summary>
        /// 判断是否具有某项权限
        /// </summary>
        /// <param name="context"></param>
        /// <param name="permission"></param>
        /// <param name="callback"></param>
        public static void HasPermissions(Context context, string[] permissions, Action<bool> callback)
        {
            if (callback != null)
            {
                // A null or empty list counts as granted; otherwise the count of ungranted
                // permissions must be 0. With two permissions and one denied, the count is 1 and
                // the result is false. A null callback means nothing is checked.
                callback.Invoke(permissions == null || permissions.Length == 0 || permissions.Count(x => ContextCompat.CheckSelfPermission(context, x) != Permission.Granted) == 0);
            }
        }

        /// <summary>
        /// 判断调用者是否应该向用户提供有用权限请求上下文（解释为什么应用程序要求权限）
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="permissions"></param>
        /// <param name="callback"></param>
        public static void ShouldShowRequestPermissionRationale(Activity activity, string[] permissions, Action<bool> callback)
        {
            if (callback != null)
            {
                // The empty-list rule is the opposite of HasPermissions: a null or empty list
                // reports false. A single permission that needs a rationale is enough to report
                // true.
                callback.Invoke(permissions != null && permissions.Length > 0 && permissions.Count(x => Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(activity, x)) > 0);
            }
        }

        /// <summary>
        /// 判断权限请求是否成功
        /// </summary>
        /// <param name="results"></param>
        /// <param name="callback"></param>
        public static void OnRequestPermissionResults(Permission[] results, Action<bool> callback)
        {
            // A null or empty results array is reported as granted; otherwise one Denied entry is
            // enough to report false.
            if (results == null || results.Length == 0)
            {
                callback?.Invoke(true);
                return;
            }
            foreach (var result in results)
            {
                if (result == Permission.Denied)
                {
                    callback?.Invoke(false);
                    return;
                }
            }
            callback?.Invoke(true);
        }

        /// <summary>
        /// 隐藏键盘
        /// </summary>
        /// <param name="view"></param>
        public static void HideKeyboard(View view)
        {
            if (view == null)
            {
                return;
            }
            (view.Context.GetSystemService("input_method") as InputMethodManager)?.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// 显示键盘
        /// </summary>
        /// <param name="view"></param>
        public static void ShowKeyboard(View view)
        {
            if (view == null)
            {
                return;
            }
            (view.Context.GetSystemService("input_method") as InputMethodManager)?.ShowSoftInput(view, ShowFlags.Forced);
        }

        /// <summary>
        /// dip像素
        /// </summary>
        /// <param name="dpi"></param>
        /// <returns></returns>
        public static int ToPixels(Context context, float dpi)
        {
            var scale = context.Resources.DisplayMetrics.Density;
            // Adding 0.5 before the int cast rounds to the nearest pixel. For example, 11 dp at
            // density 1.5 gives 16.5 + 0.5 = 17.
            return (int)(dpi * scale + 0.5f);
        }

        /// <summary>
        /// 像素转DPI
        /// </summary>
        /// <param name="pixels"></param>
        /// <returns></returns>
        public static int ToDpi(Context context, float pixels)
        {
            var scale = context.Resources.DisplayMetrics.Density;
            // The same rounding in reverse: 25 px at density 2 gives 12.5 + 0.5 = 13 dp.
            return (int)(pixels / scale + 0.5f);
        }

        /// <summary>
        /// 计算视图大小
        /// </summary>
        /// <param name="view"></param>
        public static void MeasureView(View view)
        {
            // A view without layout params is measured as match-parent width and wrap-content
            // height.
            var layoutParams = view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // With parent spec 0 and no padding, a MatchParent or WrapContent width becomes an
            // unspecified spec of size 0. An exact width stays exact.
            int childWidthSpec = ViewGroup.GetChildMeasureSpec(0, 0, layoutParams.Width);

            int lpHeight = layoutParams.Height;
            int childHeightSpec;
            // Only a positive fixed height is measured exactly. MatchParent (-1), WrapContent (-2)
            // and 0 all measure unbounded, so the view reports its natural height through
            // MeasuredHeight.
            if (lpHeight > 0)
            {
                childHeightSpec = View.MeasureSpec.MakeMeasureSpec(lpHeight, MeasureSpecMode.Exactly);
            }
            else
            {
                childHeightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            }
            view.Measure(childWidthSpec, childHeightSpec);
        }

        /// <summary>
        /// 根据屏幕密度获取全屏图片的宽度
        /// </summary>
        /// <param name="density"></param>
        /// <returns></returns>
        public static int GetFullScreenImageWidth(float density)
        {
            // Density 3.0 and above gives 800, 1.5 up to 3.0 gives 640, and below 1.5 gives 480.
            // For example, density 2.0 gives 640.
            int newWidth = 480;
            if (density >= 3.0f)
            {
                newWidth = 800;
            }
            else if (density >= 1.5f)
            {
                newWidth = 640;
            }
            else
            {
                newWidth = 480;
            }
            return newWidth;
        }

        /// <summary>
        /// 清除提示
        /// </summary>
        /// <param name="ids"></param>
        public static void ClearNotification(params int[] ids)
        {
            var manager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            foreach (var id in ids)
            {
                manager.Cancel(id);
            }
        }

        /// <summary>
        /// 显示通知
        /// </summary>
        public static void ShowNotification(int id, string title, string content, Intent data)
        {
            var manager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            //让该系统的该Activity始终处于被展示状态
            data.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            // Using the notification id as the request code keeps one PendingIntent per id.
            // UpdateCurrent replaces its extras when the same id is shown again.
            var pendingIntent = PendingIntent.GetActivity(Application.Context, id, data, PendingIntentFlags.UpdateCurrent);
            var builder = new Notification.Builder(Application.Context)
               .SetContentTitle(title)
               .SetContentText(content)
               //提示的图标
               .SetSmallIcon(Resource.Mipmap.ic_notify)
               //使用系统默认的声音、默认LED灯
               .SetDefaults(NotificationDefaults.All)
               //点击该Notification之后，这个Notification会自动被cancel
               .SetAutoCancel(true)
               //触发该提示的事件
               .SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis())
               //点击该Notification之后启动一个Activity
               .SetContentIntent(pendingIntent);

            // API 16 and above use Build(), and older versions use the Notification property.
            // Notify with an id already on screen replaces that notification.
            Notification notification = (int)Build.VERSION.SdkInt >= 16 ? builder.Build() : builder.Notification;
            manager.Notify(id, notification);
        }

        /// <summary>
        /// 拨打电话
        /// </summary>
        /// <param name="phoneNumber"></param>
        public static void CallPhone(string phoneNumber)
        {
            if (DataValidator.IsNullOrBlank(phoneNumber)) return;
            // ActionDial opens the dialer with the number filled in rather than placing the call.
            // NewTask is needed because the application context, not an activity, starts it.
            var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse(string.Format("tel:{0}", phoneNumber)));
            intent.SetFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }

        /// <summary>
        /// 复制信息到剪切板
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static void CopyToClipboard(string text)
        {
            var clipboard = Application.Context.GetSystemService(Context.ClipboardService) as Android.Content.ClipboardManager;
            if (clipboard == null) return;

            // API 11 and above set a plain-text ClipData with no label; earlier versions use the
            // legacy Text property.
            if ((int)Build.VERSION.SdkInt >= 11)
            {
                clipboard.PrimaryClip = ClipData.NewPlainText(null, text);
            }
            else
            {
#pragma warning disable 0618
                clipboard.Text = text;
#pragma warning restore 0618
            }
        }

        /// <summary>
        /// 读取资源文件的内容
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetResourceContent(string fileName)
        {
            // Reads a file from the APK assets folder. A name that does not exist makes
            // Assets.Open throw rather than return empty text.
            using (Stream stream = Application.Context.Assets.Open(fileName))
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// 将URL地址转换为一个HSKEY值，主要用于唯一命名文件夹
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetUrlHashKey(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return string.Empty;
            }
            // Splits the URL at its midpoint and joins the hash codes of the two halves; a URL of
            // length 11, for example, splits into 5 and 6 characters. Hash codes can be negative,
            // so the key may contain a minus sign.
            var middle = url.Length / 2;
            return string.Format("{0}{1}", url.Substring(0, middle).GetHashCode(), url.Substring(middle).GetHashCode());
        }

        /// <summary>
        /// 格式化距离
        /// </summary>
        /// <param name="distance">距离，单位M</param>
        /// <returns></returns>
        public static string FormatDistance(double distance)
        {
            // Under 100 m the value is hidden behind a fixed text. From 100 to 999 m it is
            // truncated to whole metres, so 356.8 gives "356米". From 1000 m it shows kilometres
            // with two decimals, so 2500 gives "2.50公里".
            if (distance < 100)
            {
                return "100米以内";
            }
            else if (distance < 1000)
            {
                return string.Format("{0}米", (int)distance);
            }
            else
            {
                var km = distance / 1000.0;
                return string.Format("{0}公里", km.ToString("f2"));
            }
        }
    }
}
