/*
 * A request's target URL and body; ImageLoader's image requests leave Body null.
 */
using System.Net.Http;

namespace Helper.Mobile.Http
{
    /// <summary>
    /// Http请求
    /// </summary>
    public interface IHttpRequest
    {
        string Url { get; }

        HttpContent Body { get; }
    }
}
