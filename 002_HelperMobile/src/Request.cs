/*
 * Base request model for the JSON API. Each request serializes its own public properties as the
 * POST body: Client plus whatever a subclass adds, with Url left out. The Http layer's HttpClient
 * sends it through IHttpRequest. PostAsyncWait turns every transport, empty-body or JSON failure
 * into an error Response. PostAsync runs it in the background, invokes the callback and then
 * disposes the request, leaving Client null. Generic and paging subclasses only add serialized
 * fields.
 */
using Helper.Mobile.Http;
using Helper.Mobile.Message;
using Helper.Mobile.Serialization;
using Helper.Mobile.User;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using HttpClient = Helper.Mobile.Http.HttpClient;
using JsonSerializer = Helper.Mobile.Serialization.JsonSerializer;

namespace Helper.Mobile
{
    public class Request : IHttpRequest, IDisposable
    {
        public Request(string url)
        {
            // ClientInfo is captured from the current token at construction, so a login between
            // creating and posting the request does not reach this request.
            Client = new ClientInfo(UserToken.CurrentToken);
            Url = url;
        }

        /// <summary>
        /// 传递的URL
        /// </summary>
        [JsonIgnore]
        public string Url { get; private set; }

        /// <summary>
        /// POST
        /// </summary>
        public virtual async Task<Response> PostAsyncWait()
        {
            var response = await HttpClient.PostAsync(this);

            // A blank transport error means the body is read. Any other message is returned as an
            // error Response carrying that text.
            if (DataValidator.IsNullOrBlank(response.ErrorMessage))
            {
                var responseText = await response.Body.ReadAsStringAsync();
                //解析数据包
                if (DataValidator.IsNullOrBlank(responseText))
                {
                    return Response.Error("数据包解析错误");
                }
                // Empty text, a null result and a JsonException all give the same parse-error
                // message. Other exception types from the serializer are not caught here.
                try
                {
                    var resp = JsonSerializer.FromJson<Response>(responseText);
                    if (resp == null)
                    {
                        return Response.Error("数据包解析错误");
                    }

                    //是否登录错误
                    if (resp.ErrorType == Response.ServerErrorType.UnLogin)
                    {
                        // An UnLogin error raises a local notification, and the response is still
                        // returned unchanged for the caller to handle.
                        LocalNotification.Send(LocalNotification.USER_LOGIN_OTHER_DEVICE, null);
                    }
                    return resp;
                }
                catch (JsonException)
                {
                    return Response.Error("数据包解析错误");
                }
            }
            else
            {
                return Response.Error(response.ErrorMessage);
            }
        }

        /// <summary>
        /// POST(不等待)
        /// </summary>
        public virtual void PostAsync(Action<Response> callback = null)
        {
            // StartNew with an async lambda yields only the outer task and nothing awaits the
            // post. The callback therefore runs on a background thread, and UI work inside it
            // needs marshalling to the main thread.
            Task.Factory.StartNew(async () =>
            {
                var r = await PostAsyncWait();
                callback?.Invoke(r);

                //异步执行的最后一步结束资源的释放的比较保险
                Dispose();
            });
        }

        /// <summary>
        /// 获取请求体
        /// </summary>
        /// <returns></returns>
        protected virtual HttpContent GetContentBody()
        {
            // Serializes the object itself, so public properties added by subclasses become JSON
            // fields. The [JsonIgnore] attributes mark Url and Body for exclusion.
            return new StringContent(JsonSerializer.ToJson(this))
            {
                Headers =
                {
                    ContentType = new MediaTypeHeaderValue("application/json")
                    {
                        CharSet = "utf-8"
                    }
                }
            };
        }

        /// <summary>
        /// Explicit interface implementation, so Body is reached only through IHttpRequest and is
        /// rebuilt by GetContentBody on every read.
        /// </summary>
        [JsonIgnore]
        HttpContent IHttpRequest.Body => this.GetContentBody();

        /// <summary>
        /// 使用的客户端信息
        /// </summary>
        public ClientInfo Client { get; set; }

        /// <summary>
        /// 释放资源
        /// </summary>
        public virtual void Dispose()
        {
            this.Client = null;
            (this as IHttpRequest).Body?.Dispose();
        }
    }

    public class Request<T> : Request
    {
        /// <summary>
        /// Value defaults to default(T) and is serialized as a Value field next to Client.
        /// </summary>
        public Request(string url, T value = default(T)) : base(url)
        {
            this.Value = value;
        }

        /// <summary>
        /// 获取或设置传递的值
        /// </summary>
        public T Value
        {
            get; set;
        }
    }

    public class RequestPaging : Request
    {
        public RequestPaging(string url) : base(url) { }

        /// <summary>
        /// 获取或设置关键词
        /// </summary>
        public string Keywords { get; set; }
        /// <summary>
        /// 页索引
        /// </summary>
        public int StartRowIndex { get; set; }
        /// <summary>
        /// 分页大小
        /// </summary>
        public int MaxRowNum { get; set; }
    }

    public class RequestPaging<T> : RequestPaging
    {
        public RequestPaging(string url) : base(url) { }

        /// <summary>
        /// 获取或设置传递的值
        /// </summary>
        public T Value
        {
            get; set;
        }
    }
}
