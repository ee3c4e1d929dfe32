/*
 * Describes this device to the server. The constructor collects the unique id and model from
 * AppContext, the Android type, the numeric SDK level and the screen size in pixels. Instance
 * creates one shared copy on first use, and ClientInfo attaches that copy to requests.
 */
namespace Helper.Mobile
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public sealed class DeviceInfo : IDevice
    {
        private static DeviceInfo _instance;
        public DeviceInfo()
        {
            Id = AppContext.DeviceUnionId;
            Model = AppContext.DeviceModel;
            Type = DeviceTypes.Android;
            // The SdkInt enum is cast to its API number, so API 23, for example, becomes "23"
            // rather than an enum name.
            SDK = ((int)Android.OS.Build.VERSION.SdkInt).ToString();
            var metrics = Android.App.Application.Context.Resources.DisplayMetrics;
            // Size is formatted as WidthxHeight, for example 1080x1920. It is captured once in the
            // shared instance, so later display changes are not reflected.
            Size = string.Format("{0}x{1}", metrics.WidthPixels, metrics.HeightPixels);
        }

        /// <summary>
        /// 单一实例
        /// </summary>
        public static DeviceInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DeviceInfo();
                }
                return _instance;
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary>
        public DeviceTypes? Type { get; set; }

        /// <summary>
        /// SDK版本
        /// </summary>
        public string SDK { get; set; }

        /// <summary>
        /// 屏幕尺寸
        /// </summary>
        public string Size { get; set; }

        public override string ToString()
        {
            return string.Format("{0}(SDK {1}), {2}, {3}", Type.ToString(), SDK, Model, Size);
        }
    }
}
