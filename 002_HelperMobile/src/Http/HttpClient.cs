/*
 * Sends GET and POST requests through one lazily built, shared System.Net.Http.HttpClient and
 * turns each outcome into an IHttpResponse instead of throwing. A non-success status keeps the
 * response content and adds an error message with the status code. A network error, a timeout or
 * any other exception from the request becomes a BadRequest response with a message and no body.
 * GetHttpClient builds the shared client once under a lock, with gzip decompression, keep-alive
 * headers and a ten-second timeout.
 */
namespace Helper.Mobile.Http
{
    using Helper.Mobile;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Threading.Tasks;

    public static class HttpClient
    {
        private const string __ERROR_NO_NETWORK = "当前无网络连接。";
        private const string __ERROR_TIME_OUT = "连接超时，请检查您的网络连接。";
        private const string __ERROR_CONNECT_FAIL = "无法连接到服务器";
        private const string __ERROR_STATUS_CODE = "服务器响应失败";
        /// <summary>
        /// Seconds. When the shared client's Timeout expires, the request is cancelled, and the
        /// resulting TaskCanceledException is reported with the timeout message.
        /// </summary>
        private const int __DEFAULT_TIME_OUT = 10;
        /// <summary>
        /// Created on first use by GetHttpClient and reused for every request; nothing here
        /// disposes it.
        /// </summary>
        private static System.Net.Http.HttpClient _client;
        private static readonly object _lock = new object();

        public static async Task<IHttpResponse> GetAsync(IHttpRequest request) =>
            await HttpClient.ExecuteAsync(request, System.Net.Http.HttpMethod.Get);

        public static async Task<IHttpResponse> PostAsync(IHttpRequest request) =>
            await HttpClient.ExecuteAsync(request, System.Net.Http.HttpMethod.Post);

        private static async Task<IHttpResponse> ExecuteAsync(
            IHttpRequest request,
            System.Net.Http.HttpMethod method)
        {
            // Fetched outside the try block, so an exception while building the client is not
            // turned into a Response.
            System.Net.Http.HttpClient client = HttpClient.GetHttpClient();
            try
            {
                HttpResponseMessage responseMessage;
                // The public methods pass only Get and Post; any method other than Get or Head
                // takes the POST branch.
                if (method == System.Net.Http.HttpMethod.Get || method == System.Net.Http.HttpMethod.Head)
                    responseMessage = await client.GetAsync(request.Url);
                else
                    responseMessage = await client.PostAsync(request.Url, request.Body);
                if (responseMessage == null)
                    return new HttpClient.Response(request, null, __ERROR_CONNECT_FAIL, HttpStatusCode.BadRequest);
                // A 404, for example, yields Status NotFound and the failure message followed by
                // "(NotFound)", and keeps the body so the caller can read the server's reply.
                return !responseMessage.IsSuccessStatusCode ? new HttpClient.Response(request, responseMessage.Content, string.Format("{0}({1})", __ERROR_STATUS_CODE, responseMessage.StatusCode), responseMessage.StatusCode) : new HttpClient.Response(request, responseMessage.Content, status: responseMessage.StatusCode);
            }
            catch (HttpRequestException)
            {
                return new HttpClient.Response(request, null, __ERROR_NO_NETWORK, HttpStatusCode.BadRequest);
            }
            catch (TaskCanceledException)
            {
                // Raised both by the client's Timeout expiring and by other cancellation, and all
                // of these are reported as a timeout.
                return new HttpClient.Response(request, null, __ERROR_TIME_OUT, HttpStatusCode.BadRequest);
            }
            catch (AggregateException)
            {
                return new HttpClient.Response(request, null, __ERROR_CONNECT_FAIL, HttpStatusCode.BadRequest);
            }
            catch (InvalidOperationException)
            {
                return new HttpClient.Response(request, null, __ERROR_CONNECT_FAIL, HttpStatusCode.BadRequest);
            }
            catch (Exception)
            {
                return new HttpClient.Response(request, null, __ERROR_CONNECT_FAIL, HttpStatusCode.BadRequest);
            }
        }

        private static System.Net.Http.HttpClient GetHttpClient()
        {
            // The first check avoids taking the lock once the client exists; the second, inside
            // the lock, stops two threads that both saw null from each building a client.
            if (HttpClient._client == null)
            {
                lock (HttpClient._lock)
                {
                    if (HttpClient._client == null)
                    {
                        HttpClientHandler httpClientHandler = new HttpClientHandler();
                        if (httpClientHandler.SupportsAutomaticDecompression)
                            httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;
                        System.Net.Http.HttpClient client = new System.Net.Http.HttpClient(httpClientHandler);
                        // These run once, on the client just built, and it is shared only after them,
                        // so no request is under way when its headers and timeout are set.
                        client.DefaultRequestHeaders.Add("Keep-Alive", "120");
                        client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                        client.Timeout = new TimeSpan(0, 0, __DEFAULT_TIME_OUT);
                        // Adds to the process-wide ServicePointManager callback, accepting a
                        // certificate only when no SSL policy error was reported; it is added once
                        // because this block runs once.
                        ServicePointManager.ServerCertificateValidationCallback += (o, cert, chain, err) => err == SslPolicyErrors.None;
                        HttpClient._client = client;
                    }
                }
            }
            return HttpClient._client;
        }

        /// <summary>
        /// Carries the request's URL and body alongside the server's reply, so one object describes
        /// both sides of the exchange.
        /// </summary>
        private class Response : IHttpResponse, IDisposable
        {
            public Response(IHttpRequest request, HttpContent responseBody = null, string errorMsg = null, HttpStatusCode status = HttpStatusCode.BadRequest)
            {
                this.Url = request.Url;
                this.RequestBody = request.Body;
                this.Body = responseBody;
                this.ErrorMessage = errorMsg;
                this.Status = status;
            }

            public string Url { get; private set; }

            public HttpContent RequestBody { get; private set; }

            public HttpContent Body { get; private set; }

            public HttpStatusCode Status { get; private set; }

            public string ErrorMessage { get; private set; }

            /// <summary>
            /// Disposing a response also disposes the request body it refers to, so that
            /// HttpContent cannot be sent again afterwards.
            /// </summary>
            public void Dispose()
            {
                HttpContent requestBody = this.RequestBody;
                if (requestBody != null)
                    requestBody.Dispose();
                HttpContent body = this.Body;
                if (body != null)
                    body.Dispose();
                this.ErrorMessage = null;
            }
        }
    }
}
