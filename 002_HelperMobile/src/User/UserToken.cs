/*
 * Keeps the logged-in user's state as one process-wide instance, persisted as an AES-encrypted
 * JSON file under the app file directory. CurrentToken loads it lazily from that file. Setting
 * CurrentToken writes the file, or deletes it for null, then reloads the instance from disk and
 * raises USER_STATE_CHANGED. Login, CheckToken and Logout call the server and then replace
 * CurrentToken. After a valid login or check, the push client id is bound, and after a valid login
 * the blacklist and bad-tag stores are also synced. The object can also cross Android components
 * as a Parcel, adding points and token after the base user fields.
 */
using Android.OS;
using Android.Runtime;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Region;
using Helper.Mobile.Serialization;
using Helper.User;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 当前登录用户的状态对象
    /// </summary>
    public class UserToken : UserInfoBase
    {
        #region Members & Contructors

        /// <summary>
        /// 用户签名
        /// </summary>
        [NonSerialized]
        private static UserToken _token;

        /// <summary>
        /// 用户签名文件名
        /// </summary>
        private const string TOKEN_FILE_NAME = "r.k";

        /// <summary>
        /// 本地签名文件加密Key
        /// </summary>
        private const string TOKEN_KEY = "REPLACE_WITH_32_CHAR_TOKEN_KEY__";

        /// <summary>
        /// 构造方法
        /// </summary>
        public UserToken()
        {
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="parcel"></param>
        private UserToken(Parcel parcel)
            : base(parcel)
        {
            // The read order matches WriteToParcel: base fields first, then TotalPoints, then
            // Token.
            TotalPoints = parcel.ReadInt();
            Token = parcel.ReadString();
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="flags"></param>
        public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            base.WriteToParcel(dest, flags);
            dest.WriteInt(TotalPoints);
            dest.WriteString(Token);
        }

        /// <summary>
        /// 应答消息解析
        /// </summary>
        [Java.Interop.ExportField("CREATOR")]
        public static ParcelCreator<UserToken> Creator() => ParcelCreator<UserToken>.Create(p => new UserToken(p));

        #endregion Members & Contructors

        #region Base Members

        /// <summary>
        /// 用户总积分
        /// </summary>
        public int TotalPoints { get; set; }

        /// <summary>
        /// 用户签名
        /// </summary>
        public string Token { get; private set; }

        #endregion Base Members

        #region Public Methods

        /// <summary>
        /// 当前用户对象
        /// </summary>
        [JsonIgnore]
        public static UserToken CurrentToken
        {
            get
            {
                // This is double-checked locking. The outer check skips the lock once the token is
                // loaded, and the inner check stops two threads from both reading the file.
                if (_token == null)
                {
                    lock (_lock)
                    {
                        if (_token == null)
                        {
                            _token = ReadTokenFromFile();
                        }
                    }
                }

                return _token;
            }
            private set
            {
                lock (_lock)
                {
                    // Clearing when nothing is loaded does nothing: no file is touched and no
                    // notification is sent.
                    if (_token == null && value == null)
                    {
                        return;
                    }

                    // The kept instance is reloaded from the file, not taken from value, so only
                    // what survives the JSON round trip remains. If encryption yields blank, the
                    // file is not rewritten and its previous contents are read back.
                    WriteTokenToFile(value);
                    // For null, the file is deleted and an empty UserToken is kept instead, so
                    // later reads get an object whose IsValid is false rather than null.
                    _token = value == null ? new UserToken() : ReadTokenFromFile();
                }

                // The notification is sent outside the lock, after the new token is in place.
                LocalNotification.Send(LocalNotification.USER_STATE_CHANGED, null);
            }
        }

        /// <summary>
        /// 保存当前用户信息并通知变更
        /// </summary>
        public void Update()
        {
            // Only the file is written and _token is not replaced. Updating an instance other than
            // CurrentToken changes the file but not the in-memory current user.
            lock (_lock)
            {
                WriteTokenToFile(this);
            }

            LocalNotification.Send(LocalNotification.USER_STATE_CHANGED, null);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// 从文件读取用户对象
        /// </summary>
        /// <returns></returns>
        private static UserToken ReadTokenFromFile()
        {
            string file = Path.Combine(AppContext.AppFileDir, TOKEN_FILE_NAME);
            // A missing or blank file, a blank decryption result and bad JSON all fall back to an
            // empty UserToken. Its IsValid is false because Token is unset.
            if (!File.Exists(file))
            {
                return new UserToken();
            }

            string text = File.ReadAllText(file, Encoding.UTF8);
            if (text.IsNullOrBlank())
            {
                return new UserToken();
            }

            text = AES.Decrypt(TOKEN_KEY, text);
            try
            {
                return text.IsNullOrBlank() ? new UserToken() : text.FromJson<UserToken>();
            }
            catch (JsonException ex)
            {
                // Only JSON errors are caught. They are reported through AppContext, and the user
                // is treated as logged out.
                AppContext.HandleException(ex);
                return new UserToken();
            }
        }

        /// <summary>
        /// 将用户对象写入文件
        /// </summary>
        /// <param name="token"></param>
        private static void WriteTokenToFile(UserToken token)
        {
            string file = Path.Combine(AppContext.AppFileDir, TOKEN_FILE_NAME);
            if (token == null)
            {
                // File.Delete does not throw when the file is already absent, so clearing twice is
                // harmless.
                File.Delete(file);
                return;
            }

            string text = token.ToJson();
            text = AES.Encrypt(TOKEN_KEY, text);
            // A blank encryption result leaves any existing file untouched rather than writing an
            // empty one.
            if (text.IsNullOrBlank())
            {
                return;
            }

            File.WriteAllText(file, text, Encoding.UTF8);
        }

        #endregion Private Methods

        #region Static Methods

        /// <summary>
        /// 线程锁对象
        /// </summary>
        [NonSerialized]
        private static readonly object _lock = new object();

        /// <summary>
        /// 当前用户的签名是否为有效值
        /// </summary>
        [JsonIgnore]
        public bool IsValid => !Token.IsNullOrBlank() && Id != Guid.Empty;

        /// <summary>
        /// 绑定推送消息通道ID
        /// </summary>
        /// <param name="clientId"></param>
        public void BindClientId(string clientId, Action<Response> callback = null)
        {
            new Request<string>(Constants.SERVER_USER_BIND_PUSH_CLIENT_ID, clientId).PostAsync(callback);
        }

        /// <summary>
        /// 检查当前用户下的签名是否有效
        /// 本地读取的签名是否有效，需要到服务端进行验证
        /// </summary>
        /// <param name="callback"></param>
        public static void CheckToken(Action<Response> callback = null)
        {
            // On success the server returns the full user. Assigning CurrentToken persists it and
            // raises USER_STATE_CHANGED before the caller's callback runs. A failed check leaves
            // the stored token as it was.
            new Request(Constants.SERVER_USER_CHECK_TOKEN).PostAsync(r =>
            {
                if (r.IsSuccess)
                {
                    CurrentToken = r.ToObject<UserToken>();
                    // The getter returns the copy just reloaded from the file, so IsValid checks
                    // what was actually persisted.
                    if (CurrentToken.IsValid)
                    {
                        CurrentToken.BindClientId(AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID));
                    }
                }

                callback?.Invoke(r);
            });
        }

        /// <summary>
        /// 发送登录验证码
        /// </summary>
        /// <param name="phone">用户输入的手机号</param>
        public static void GetLoginCheckCode(string phone, Action<Response> callback = null)
        {
            new Request<string>(Constants.SERVER_USER_LOGIN_CHECK_CODE, phone).PostAsync(callback);
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="phone">用户输入的手机号</param>
        /// <param name="checkcode">用户输入的验证码</param>
        /// <param name="codeId">服务端返回的验证码Id</param>
        /// <param name="callback">调用完成后回调方法</param>
        public static void Login(string phone, string checkcode, Guid codeId, Action<Response> callback = null)
        {
            new LoginRequest(Constants.SERVER_USER_LOGIN)
            {
                Phone = phone,
                CheckCode = checkcode,
                CodeId = codeId
            }.PostAsync(r =>
            {
                if (r.IsSuccess)
                {
                    // The blacklist and bad-tag sync run only after a valid token has been saved
                    // and the push id bound.
                    CurrentToken = r.ToObject<LoginRequest.Result>();
                    if (CurrentToken.IsValid)
                    {
                        CurrentToken.BindClientId(AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID));
                        UserBlack.SyncLocalStorage();
                        UserBadTag.SyncLocalStorage();
                    }
                }

                callback?.Invoke(r);
            });
        }

        /// <summary>
        /// 用户退出
        /// </summary>
        /// <param name="callback"></param>
        public static void Logout(Action callback = null)
        {
            new Request(Constants.SERVER_USER_LOGOUT).PostAsync(r =>
            {
                // The response is not checked. Local data is cleared and an empty token saved on
                // success and failure alike.
                ClearUserData();
                // Setting an empty UserToken rather than null writes that empty object to the file
                // instead of deleting the file.
                CurrentToken = new UserToken();
                callback?.Invoke();
            });
        }

        /// <summary>
        /// 清除本地用户数据
        /// </summary>
        public static void ClearUserData()
        {
            UserAlbum.Clear();
            UserBlack.Clear();
            UserBadTag.Clear();
        }

        /// <summary>
        /// 上传用户位置，并按所在城市和区县绑定推送标签
        /// </summary>
        /// <param name="info"></param>
        public static void PostLocation(LocationInfo info)
        {
            // Nothing is sent while the current token is not valid.
            if (!CurrentToken.IsValid)
            {
                return;
            }

            new LocationRequest(Constants.SERVER_USER_LOCATION)
            {
                AdCode = info.AdCode,
                Address = info.Address,
                AddressTitle = info.AddressTitle,
                Latitude = info.Latitude,
                Longitude = info.Longitude
            }.PostAsync(r =>
            {
                // Tag binding needs both a successful post and a valid location.
                if (!r.IsSuccess || !info.IsValid)
                {
                    return;
                }

                IList<City> cities = Region.City.GetAll();
                IList<District> districts = District.GetAll();
                // SingleOrDefault throws if two districts share the AdCode. An unknown AdCode
                // skips binding.
                District district = districts.SingleOrDefault(x => x.AdCode == info.AdCode);
                if (district == null)
                {
                    return;
                }

                // The district's CityCode is matched against each city's Code. The push tags are
                // the AdCodes of both, city first, then district.
                City city = cities.FirstOrDefault(x => x.Code == district.CityCode);
                if (city == null)
                {
                    return;
                }

                RemoteNotification.BindTag(new[] { city.AdCode, district.AdCode });
            });
        }

        #endregion Static Methods
    }
}
