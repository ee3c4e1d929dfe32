using Helper.Mobile.Serialization;

namespace Helper.Mobile
{
    /// <summary>
    /// 响应数据包
    /// </summary>
    public class Response
    {
        /// <summary>
        /// Values follow the order of declaration: NoError 0, Default 1, UnLogin 2, ClientInvalid
        /// 3. Reordering changes these numbers.
        /// </summary>
        public enum ServerErrorType
        {
            /// <summary>
            /// 没有错误
            /// </summary>
            NoError = 0,

            /// <summary>
            /// 默认
            /// </summary>
            Default,

            /// <summary>
            /// 未登录
            /// </summary>
            UnLogin,

            /// <summary>
            /// 客户端无效
            /// </summary>
            ClientInvalid
        }

        /// <summary>
        /// 异常
        /// </summary>
        public ServerErrorType ErrorType { get; set; }

        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorMessage { get; private set; }
        /// <summary>
        /// 返回的数据
        /// </summary>
        public string ResponseText { get; private set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalRowCount { get; private set; }
        /// <summary>
        /// 是否执行成功
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                // Success means only that ErrorMessage is blank. ErrorType is not checked, so an
                // UnLogin reply with a blank message counts as success.
                return DataValidator.IsNullOrBlank(this.ErrorMessage);
            }
        }
        /// <summary>
        /// 转换对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T ToObject<T>()
        {
            // Empty text gives default(T), which is null for reference types.
            if (!string.IsNullOrEmpty(ResponseText))
            {
                return JsonSerializer.FromJson<T>(ResponseText);
            }
            return default(T);
        }

        /// <summary>
        /// 转换成响应包的错误数据包
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        internal static Response Error(string errorMessage)
        {
            // ErrorType stays NoError. A blank message still makes the response count as success.
            return new Response { ErrorMessage = errorMessage };
        }

        /// <summary>
        /// 转换成响应包的错误数据包
        /// </summary>
        /// <param name="responseText"></param>
        /// <returns></returns>
        internal static Response Result(string responseText)
        {
            // Builds a successful response that carries the given text.
            return new Response { ResponseText = responseText };
        }
    }
}
