/*
 * Client metadata sent inside every request body. The parameterless constructor leaves all fields
 * unset. The token constructor fills in the version code and the shared DeviceInfo, and adds the
 * user id and token only for a valid token.
 */
using Helper.Mobile.User;
using System;

namespace Helper.Mobile
{
    /// <summary>
    /// 客户端信息，随Http请求包发送
    /// </summary>
    public sealed class ClientInfo
    {
        public ClientInfo() { }
        public ClientInfo(UserToken token)
        {
            Version = AppContext.VersionCode;
            Device = DeviceInfo.Instance;

            if (token != null && token.IsValid)
            {
                Id = token.Id;
                Token = token.Token;
            }
            else
            {
                // Anonymous requests carry an empty Guid and a null Token.
                Id = Guid.Empty;
            }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid Id { get; set; }

        public string Token { get; set; }

        /// <summary>
        /// 客户端版本
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 设备信息
        /// </summary>
        public DeviceInfo Device { get; set; }
    }
}
