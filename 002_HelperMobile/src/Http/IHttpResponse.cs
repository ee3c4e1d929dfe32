/*
 * A response whose blank ErrorMessage means success; Body then holds the returned content.
 */
using System.Net.Http;

namespace Helper.Mobile.Http
{
    /// <summary>
    /// Http响应，ErrorMessage 为空表示成功
    /// </summary>
    public interface IHttpResponse
    {
        string ErrorMessage { get; }

        HttpContent Body { get; }
    }
}
