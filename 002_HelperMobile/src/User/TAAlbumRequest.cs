/*
 * Paged request that adds a UserId to what RequestPaging already carries.
 */
namespace Helper.Mobile.User
{
    using Helper.Mobile;
    using System;

    /// <summary>
    /// 艺人相册 Request
    /// </summary>
    public sealed class TAAlbumRequest : RequestPaging
    {
        public TAAlbumRequest(string url) : base(url)
        {
        }

        public Guid UserId { get; set; }


    }
}
