// Part of the replacement of the task-help service: the endpoints the app calls (Constants' paths) and their rules.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Helper.Server
{
    public sealed partial class ServiceHost
    {
        /// <summary>Points an accepter earns for an offer.</summary>
        public const int ACCEPT_POINTS = 10;

        /// <summary>Chinese, letters and digits only: titles and nicknames.</summary>
        const string WORDS = @"^[\u4E00-\u9FA5\uF900-\uFA2D\w\d]+$";

        /// <summary>
        /// Callers throw what this returns, so a route stops at the first rule its input breaks,
        /// and the message is the Chinese text given here.
        /// </summary>
        static Exception Fail(string message) => new ServiceError(message);

        /// <summary>Open routes also run without a valid token; the others answer UnLogin then.</summary>
        void Add(string path, bool open, Func<Call, object> run) => _routes[path.TrimEnd('/')] = new Route { Open = open, Run = run };

        /// <summary>
        /// Registers every route by its path without the trailing slash, since Add trims it.
        /// Because Add assigns by key, a later Add for the same path would replace an earlier one.
        /// </summary>
        void AddRoutes()
        {
            // ---- sign-in and profile ----
            Add("/user/login-checkcode/", true, c =>
            {
                var phone = c.S("Value")?.Trim();
                // Accepts an 11-digit number starting with 1 and then 3 to 9: 13812345678 passes,
                // 12812345678 fails. The number is trimmed first, so surrounding spaces are let
                // through.
                if (phone == null || !Regex.IsMatch(phone, "^1[3-9][0-9]{9}$"))
                    throw Fail("手机号格式不正确");
                // _random.Next(1000000) gives 0 to 999999, and D6 pads it to six digits, so 4213
                // becomes "004213". Login later looks the code up by this Id, not by the phone.
                var code = new CheckCode { Phone = phone, Code = _random.Next(1000000).ToString("D6") };
                S.Codes[code.Id] = code;
                // The text only goes to the console and to outbox.txt in the data folder, so the
                // code is read from there.
                var sms = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} 您的验证码是{2}，10分钟内有效。", DateTime.Now, phone, code.Code);
                Console.WriteLine("  SMS " + sms);
                File.AppendAllText(Path.Combine(_dataDir, "outbox.txt"), sms + Environment.NewLine);
                return code.Id.ToString();
            });
            Add("/user/login/", true, c =>
            {
                var phone = c.S("Phone")?.Trim();
                CheckCode code;
                // The CodeId must be known, the trimmed phone must be the one the code was issued
                // for, and the six digits must match. Any mismatch gives the same error.
                if (!S.Codes.TryGetValue(c.G("CodeId"), out code) || code.Phone != phone || code.Code != c.S("CheckCode")?.Trim())
                    throw Fail("验证码错误");
                // Checked only after a match. A used code, or one whose Created plus 10 minutes is
                // already past, is refused. Setting Used below makes each code good for one login.
                if (code.Used || code.Created.AddMinutes(10) < DateTime.Now)
                    throw Fail("验证码已失效，请重新获取");
                code.Used = true;
                // The first login of a phone creates the user, nicknamed from its last four
                // digits: Substring(7) of 13812345678 gives 用户5678.
                var u = S.Users.FirstOrDefault(x => x.Phone == phone);
                if (u == null)
                    S.Users.Add(u = new User { Phone = phone, NickName = "用户" + phone.Substring(7) });
                var device = (string)c.Q.SelectToken("Client.Device.Id");
                // A login from another device, while the user still holds a token and a push id,
                // sends SERVER_TOKEN_CHANGED first. Then the old push id is dropped from this
                // user.
                if (u.Token != null && u.ClientId != null && u.DeviceId != device)
                {
                    Send(u, MessageType.SERVER_TOKEN_CHANGED, null);
                    u.ClientId = null;
                }
                // Each login makes a fresh 32-hex-digit token without dashes, so any earlier token
                // stops matching.
                u.Token = Guid.NewGuid().ToString("N");
                u.DeviceId = device;
                c.User = u;
                var result = TokenJson(u);
                // True while the gender is still Unknown. Once newuser stores Man or Woman, later
                // logins answer false.
                result["IsNewUser"] = u.Gender == Genders.Unknown;
                return result;
            });
            // For a missing or invalid token this open route answers null rather than failing.
            Add("/user/checktoken/", true, c => c.User == null ? null : TokenJson(c.User));
            Add("/user/logout/", false, c =>
            {
                c.User.Token = null;
                // Clearing ClientId too unlinks the device's push id from the account that signed
                // out.
                c.User.ClientId = null;
                return null;
            });
            Add("/user/newuser/", false, c =>
            {
                var u = c.User;
                var name = UserName(c.S("NickName"));
                var gender = (Genders)c.I("Gender");
                // Any other value, including Unknown (the one login reads as IsNewUser), is
                // refused.
                if (gender != Genders.Man && gender != Genders.Woman)
                    throw Fail("请选择性别");
                // Fields are written only after the name and gender checks pass, so a bad request
                // leaves the profile unchanged.
                u.NickName = name;
                u.Gender = gender;
                // Birthday is optional: a missing value stores null.
                u.Birthday = c.Q["Birthday"]?.ToObject<DateTime?>();
                u.City = c.S("City");
                return null;
            });
            Add("/user/updater/", false, c =>
            {
                var values = c.Arr<string>("Values");
                // Only the first value is used. An empty array or a blank first value fails before
                // ActionType is read.
                if (values.Length == 0 || string.IsNullOrWhiteSpace(values[0]))
                    throw Fail("缺少修改参数");
                var u = c.User;
                var v = values[0].Trim();
                DateTime birthday;
                switch ((UserUpdateAction)c.I("ActionType"))
                {
                    case UserUpdateAction.UpdateAvatar: u.ImageUrl = v; break;
                    case UserUpdateAction.NickName: u.NickName = UserName(v); break;
                    case UserUpdateAction.Sign: u.Sign = v; break;
                    case UserUpdateAction.Height: u.Height = v; break;
                    case UserUpdateAction.Weight: u.Weight = v; break;
                    case UserUpdateAction.City: u.City = v; break;
                    case UserUpdateAction.Birthday:
                        // Needs exactly four, two and two digits: "1990-05-01" parses, while
                        // "1990-5-1" fails and leaves Birthday unchanged.
                        if (!DateTime.TryParseExact(v, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday))
                            throw Fail("生日格式不正确");
                        u.Birthday = birthday;
                        break;
                    // Unknown action types fail, and nothing has been written by then.
                    default: throw Fail("不支持的修改类型");
                }
                return null;
            });
            Add("/user/pushclientid/", false, c =>
            {
                var id = c.S("Value");
                // A push id is held by at most one user. Any other user with the same id loses it,
                // so a device shared by two accounts stays with the latest.
                foreach (var other in S.Users.Where(x => x.ClientId == id))
                    other.ClientId = null;
                // A blank value unlinks the device from this user.
                c.User.ClientId = string.IsNullOrWhiteSpace(id) ? null : id;
                return null;
            });
            Add("/user/location/", false, c =>
            {
                // A point at exactly 0,0 counts as no fix. An AdCode is required because
                // findhelper matches users by it.
                if (string.IsNullOrWhiteSpace(c.S("AdCode")) || c.D("Latitude") == 0 && c.D("Longitude") == 0)
                    throw Fail("位置信息无效");
                var u = c.User;
                u.AdCode = c.S("AdCode");
                u.Address = c.S("Address");
                u.AddressTitle = c.S("AddressTitle");
                u.Latitude = c.D("Latitude");
                u.Longitude = c.D("Longitude");
                // Setting LocationTime is what makes this user appear in findhelper.
                u.LocationTime = DateTime.Now;
                return null;
            });
            Add("/user/detail/", false, c =>
            {
                var u = S.User(c.G("Value")) ?? throw Fail("用户不存在");
                var latest = S.Tasks.Where(t => t.UserId == u.Id).OrderByDescending(t => t.DateCreated).FirstOrDefault();
                // Phone is given only where S.CanSeePhone allows. Albums are reversed, so the
                // newest comes first. AcceptedNum counts tasks the user offered on, and
                // AcceptedSuccNum those assigned to the user. The Task fields come from the user's
                // latest task, or are null if there is none.
                return new
                {
                    u.Id, Phone = S.CanSeePhone(c.User, u) ? u.Phone : null, u.NickName, u.Gender, u.ImageUrl, u.Sign, u.Height, u.Weight, u.Birthday, u.City,
                    DefaultAlbumUrl = u.Albums.FirstOrDefault(a => a.Id == u.DefaultAlbumId)?.ImageUrl,
                    Albums = Enumerable.Reverse(u.Albums).Select(a => a.ImageUrl).ToArray(),
                    AcceptedNum = S.Tasks.Count(t => t.Offers.Any(o => o.UserId == u.Id)),
                    AcceptedSuccNum = S.Tasks.Count(t => t.AccepterId == u.Id),
                    TaskTitle = latest?.Title, TaskContent = latest?.Content, TaskImageUrl = latest?.Images.FirstOrDefault()?.ImageUrl
                };
            });

            // ---- a user's lists ----
            Add("/user/task/", false, c => c.Page(Newest(S.Tasks.Where(t => t.UserId == c.User.Id)))
                .Select(t => Base(t).With(new { CommentNum = t.Comments.Count, AccepterNum = t.Offers.Count, Images = Urls(t) })));
            // Each item is a task this user offered on, with that offer's amount, text and time.
            // Offers picks the tasks and sorts them.
            Add("/user/task-accepted/", false, c => c.Page(Offers(c.User.Id, false))
                .Select(x => UserBase(x.Key).With(new { AcceptAmount = x.Value.Amount, AcceptContent = x.Value.Content, AcceptDateTime = x.Value.DateCreated })));
            // Newest notices first, leaving out the NOTIFY type, which sync-sysmsg serves.
            Add("/user/task-notify/", false, c => c.Page(Enumerable.Reverse(c.User.Notices).Where(n => n.Type != MessageType.NOTIFY).Select(n => n.Record)));
            Add("/user/ta-task/", false, c => c.Page(Newest(S.Tasks.Where(t => t.UserId == c.G("Value"))))
                .Select(t => Base(t).With(new { Images = Urls(t) })));
            // With IsSuccessOnly, only the tasks that were assigned to that user are listed.
            Add("/user/ta-task-accepted/", false, c => c.Page(Offers(c.G("UserId"), c.B("IsSuccessOnly")))
                .Select(x => UserBase(x.Key).With(new { x.Key.Images })));
            Add("/user/ta-albums/", false, c => c.Page(Enumerable.Reverse((S.User(c.G("UserId")) ?? throw Fail("用户不存在")).Albums))
                .Select(a => new ImageInfo { ImageUrl = a.ImageUrl }));
            Add("/user/albums/", false, c => c.Page(Enumerable.Reverse(c.User.Albums))
                .Select(a => new { a.Id, a.ImageUrl, a.DateCreated, IsDefault = a.Id == c.User.DefaultAlbumId }));
            Add("/user/album-add/", false, c =>
            {
                var url = c.S("ImageUrl");
                if (string.IsNullOrWhiteSpace(url))
                    throw Fail("请选择照片");
                var a = new Album { ImageUrl = url };
                c.User.Albums.Add(a);
                // IsDefault is always false here, because only album-default sets DefaultAlbumId.
                return new { a.Id, a.ImageUrl, a.DateCreated, IsDefault = false };
            });
            Add("/user/album-delete/", false, c =>
            {
                // Ids drops duplicates and fails on an empty list. Unknown ids are ignored by
                // RemoveAll.
                var ids = Ids(c, "请选择要删除的照片");
                c.User.Albums.RemoveAll(a => ids.Contains(a.Id));
                // Deleting the default photo also clears the default, so DefaultAlbumId never
                // points at a removed album.
                if (c.User.DefaultAlbumId is Guid d && ids.Contains(d))
                    c.User.DefaultAlbumId = null;
                return null;
            });
            Add("/user/album-default/", false, c =>
            {
                // Only one of the caller's own albums can become the default.
                var a = c.User.Albums.FirstOrDefault(x => x.Id == c.G("Value")) ?? throw Fail("照片不存在或已删除");
                c.User.DefaultAlbumId = a.Id;
                return null;
            });
            Add("/user/album-default-clear/", false, c =>
            {
                c.User.DefaultAlbumId = null;
                return null;
            });
            Add("/user/dontlike/", false, c =>
            {
                var me = c.User;
                var tag = c.S("Tag")?.Trim();
                var black = c.NG("BlackUserId");
                // Takes a tag (a task title to hide), a user to block, or both. Titles are
                // compared exactly, as in newtask and /task/.
                if (string.IsNullOrEmpty(tag) && black == null)
                    throw Fail("请至少选择一项");
                // Checked before anything is stored, so a bad user id also keeps the tag from
                // being added.
                if (black != null && (black == me.Id || S.User(black) == null))
                    throw Fail(black == me.Id ? "不能屏蔽自己" : "用户不存在");
                BadTag bad = null;
                // An existing tag with the same text is reused, so repeating a tag returns the
                // same BadTagId instead of adding a duplicate.
                if (!string.IsNullOrEmpty(tag) && (bad = me.BadTags.FirstOrDefault(b => b.Tag == tag)) == null)
                    me.BadTags.Add(bad = new BadTag { Tag = tag });
                // Blocking a user again keeps the first block time, which blackusers sorts by.
                if (black != null && !me.Blacks.ContainsKey(black.Value))
                    me.Blacks[black.Value] = DateTime.Now;
                // BadTagId is null when only a user was blocked.
                return new { BadTagId = bad?.Id, DateCreated = DateTime.Now };
            });
            Add("/user/badtags/", false, c => Enumerable.Reverse(c.User.BadTags).Select(b => new { b.Id, b.Tag, b.DateCreated }).ToList());
            Add("/user/badtag-delete/", false, c =>
            {
                var ids = Ids(c, "请选择要删除的项");
                c.User.BadTags.RemoveAll(b => ids.Contains(b.Id));
                return null;
            });
            // Newest blocks first.
            Add("/user/blackusers/", false, c => c.Page(c.User.Blacks.OrderByDescending(b => b.Value))
                .Select(b => new { BlackId = b.Key, BlackNickName = S.User(b.Key).NickName, BlackImageUrl = S.User(b.Key).ImageUrl, DateCreated = b.Value }));
            Add("/user/blackuser-delete/", false, c =>
            {
                foreach (var id in Ids(c, "请选择要删除的项"))
                    c.User.Blacks.Remove(id);
                return null;
            });
            // Task notices and NOTIFY notices are synced separately. The missing slash on the next
            // path makes no difference, since Add trims it.
            Add("/user/sync-taskmsg/", false, c => Missed(c.User, false));
            Add("/user/sync-sysmsg", false, c => Missed(c.User, true));

            // ---- tasks ----
            Add("/task/newtask/", false, c =>
            {
                var me = c.User;
                var title = c.S("Title")?.Trim();
                var content = c.S("Content")?.Trim();
                var loc = c.Q["Location"] as JObject;
                // The checks run in the order the messages name: title, title characters,
                // description, location.
                if (string.IsNullOrEmpty(title))
                    throw Fail("请输入找人帮您做什么");
                if (!Regex.IsMatch(title, WORDS))
                    throw Fail("找人做什么只能是中文、英文或数字");
                if (string.IsNullOrEmpty(content))
                    throw Fail("请输入需求描述");
                // As in /user/location/, a missing AdCode or a point at exactly 0,0 counts as no
                // location.
                if (loc == null || string.IsNullOrWhiteSpace((string)loc["AdCode"]) || (double?)loc["Latitude"] == 0 && (double?)loc["Longitude"] == 0)
                    throw Fail("无法获取位置信息");
                var t = new TaskItem
                {
                    UserId = me.Id, Title = title, Content = content, Images = c.Arr<ImageInfo>("Images").ToList(), Expires = c.I("Expires"),
                    AdCode = (string)loc["AdCode"], Address = (string)loc["Address"], AddressTitle = (string)loc["AddressTitle"],
                    Latitude = (double?)loc["Latitude"] ?? 0, Longitude = (double?)loc["Longitude"] ?? 0,
                    Gender = (Genders)c.I("Gender"), AgeMin = c.I("AgeMin"), AgeMax = c.I("AgeMax")
                };
                int i = t.Address?.IndexOf('市') ?? -1;
                // City is the address up to and including the first 市: "ABC市XYZ" gives "ABC市".
                // With no 市, or 市 as the first character (i is 0), the poster's own City is used.
                t.City = i > 0 ? t.Address.Substring(0, i + 1) : me.City;
                S.Tasks.Add(t);
                // Ids from Push.Tagged for the task's AdCode are matched to accounts by ClientId,
                // and ids with no account are dropped. The poster, users who blocked the poster,
                // and users hiding this exact title get no TASK_NEW.
                foreach (var u in Push.Tagged(t.AdCode).Select(id => S.Users.FirstOrDefault(x => x.ClientId == id)).Where(u => u != null && u != me))
                    if (!u.Blacks.ContainsKey(me.Id) && !u.BadTags.Any(b => b.Tag == title))
                        Send(u, MessageType.TASK_NEW, new { UserId = me.Id, Title = title });
                return new { t.Id, t.DateCreated, CityName = t.City };
            });
            Add("/task/", true, c =>
            {
                var me = c.User;
                var code = c.S("AdCode");
                // On this open route an anonymous caller (me null) sees every task of the AdCode.
                // A signed-in caller does not see tasks by blocked posters or with hidden titles.
                // Newest first.
                return c.Page(Newest(S.Tasks.Where(t => t.AdCode == code && (me == null || !me.Blacks.ContainsKey(t.UserId) && !me.BadTags.Any(b => b.Tag == t.Title)))))
                    .Select(t => TaskJson(t, me));
            });
            Add("/task/detail/", false, c =>
            {
                var t = FindTask(c.G("Value"));
                // Only views by other users are counted.
                if (t.UserId != c.User.Id)
                    t.ViewCount++;
                return TaskJson(t, c.User);
            });
            Add("/task/comment/", false, c =>
            {
                var me = c.User;
                var t = FindTask(c.G("TaskId"));
                var content = c.S("Content")?.Trim();
                if (string.IsNullOrEmpty(content))
                    throw Fail("请输入评论内容");
                // ToUserId is optional. If it is given but unknown, the call fails before the
                // comment is stored.
                var to = c.NG("ToUserId") == null ? null : S.User(c.NG("ToUserId")) ?? throw Fail("回复的用户不存在");
                var cm = new Comment { UserId = me.Id, ToUserId = to?.Id, Content = content };
                t.Comments.Add(cm);
                // The poster and the replied-to user each get one notice, and the commenter gets
                // none. Distinct stops a double notice when the reply is to the poster.
                foreach (var u in new[] { S.User(t.UserId), to }.Where(u => u != null && u != me).Distinct())
                    SendTask(u, MessageType.TASK_COMMENT, TaskNotifyType.Comment, t, me, content, new { CommentId = cm.Id, UserName = me.NickName, ReplyTo = to?.NickName, cm.DateCreated });
                return new { cm.Id, ReplyTo = to?.NickName, cm.DateCreated };
            });
            Add("/task/accept/", false, c =>
            {
                var me = c.User;
                var t = FindTask(c.G("TaskId"));
                // The order decides the message: own task, then already assigned, expired, and
                // finally a second offer by the same user.
                if (t.UserId == me.Id)
                    throw Fail("不能接自己的呼叫");
                if (t.AccepterId != null)
                    throw Fail("已成交，不能再接单了");
                if (t.IsExpired)
                    throw Fail("呼叫已过期");
                if (t.Offers.Any(o => o.UserId == me.Id))
                    throw Fail("您已接单");
                var offer = new Offer { UserId = me.Id, Amount = c.I("Amount"), Content = c.S("Content")?.Trim() };
                t.Offers.Add(offer);
                // Points are given per offer. Since the check above allows one offer per user per
                // task, a user earns at most 10 per task.
                me.TotalPoints += ACCEPT_POINTS;
                SendTask(S.User(t.UserId), MessageType.TASK_ACCEPT, TaskNotifyType.Accepted, t, me, string.Format("{0}接了您的呼叫“{1}”", me.NickName, t.Title));
                return new { Points = ACCEPT_POINTS, offer.DateCreated };
            });
            Add("/task/assign/", false, c =>
            {
                var me = c.User;
                var t = FindTask(c.G("TaskId"));
                var accepter = c.G("AccepterId");
                if (t.UserId != me.Id)
                    throw Fail("只有呼叫的发布者才能指派");
                if (t.AccepterId != null)
                    throw Fail("该呼叫已成交");
                // Only a user who offered can be assigned. After that, accept and
                // expend-expires-time both refuse because AccepterId is set.
                if (!t.Offers.Any(o => o.UserId == accepter))
                    throw Fail("TA没有接这个呼叫");
                t.AccepterId = accepter;
                SendTask(S.User(accepter), MessageType.TASK_ASSIGN, TaskNotifyType.OtherAcceptSelfTask, t, me, string.Format("{0}把呼叫“{1}”指派给了您", me.NickName, t.Title));
                return null;
            });
            Add("/task/expend-expires-time/", false, c =>
            {
                var t = FindTask(c.G("Id"));
                if (t.UserId != c.User.Id)
                    throw Fail("只有呼叫的发布者才能延长时间");
                if (t.AccepterId != null)
                    throw Fail("该呼叫已成交");
                if (c.I("Minutes") <= 0)
                    throw Fail("请选择延长的时间");
                // Expires is replaced, not added to: 30 sets it to 30 whatever it was before.
                // DateCreated is reset to now, which also moves the task to the front of
                // newest-first lists.
                t.Expires = c.I("Minutes");
                t.DateCreated = DateTime.Now;
                // Seven fractional digits carry the full tick precision of the DateTime.
                return t.DateCreated.ToString("yyyy-MM-dd HH:mm:ss.fffffff");
            });
            Add("/task/findhelper/", true, c =>
            {
                double lat = c.D("Latitude"), lng = c.D("Longitude");
                var code = c.S("AdCode");
                // Lists located users in the same AdCode, nearest to the given point first. The
                // caller is left out only when signed in.
                return c.Page(S.Users.Where(u => u.LocationTime != null && u.AdCode == code && u != c.User).OrderBy(u => Distance(lat, lng, u.Latitude, u.Longitude)))
                    .Select(u => new { UserId = u.Id, UserNickName = u.NickName, UserImageUrl = u.ImageUrl, UserGender = u.Gender, u.Latitude, u.Longitude, u.Address, LastLocationTime = u.LocationTime });
            });
            Add("/task/tag-count/", false, c =>
            {
                var code = c.S("AdCode");
                // Duplicate tags are counted once. Each tag counts tasks in the AdCode whose title
                // equals it exactly, so an unused tag gives 0.
                return c.Arr<string>("Tags").Distinct().Select(tag => new { Tag = tag, Num = S.Tasks.Count(t => t.AdCode == code && t.Title == tag) }).ToList();
            });

            // ---- basic ----
            Add("/upload/", false, c =>
            {
                if (c.Files.Count == 0)
                    throw Fail("请选择要上传的文件");
                // Each file is answered with its form field name and the URL that SaveFile
                // returns.
                return c.Files.Select(f => new { FieldName = f.Name, FileUrl = SaveFile(f, c.BaseUrl) }).ToList();
            });
            Add("/basic/log/", true, c =>
            {
                var text = c.S("Value");
                if (string.IsNullOrWhiteSpace(text))
                    throw Fail("日志内容为空");
                // The name is yyyyMMdd-HHmmss plus 32 hex digits from a new Guid, so two logs
                // written in the same second do not overwrite each other.
                File.WriteAllText(Path.Combine(_dataDir, "logs", string.Format("{0:yyyyMMdd-HHmmss}-{1:N}.log", DateTime.Now, Guid.NewGuid())), text);
                return null;
            });
            Add("/basic/lastversion/", true, c => S.Version);
            Add("/basic/messagereceived/", false, c =>
            {
                // An Id that matches no notice of the caller is not an error.
                foreach (var n in c.User.Notices.Where(n => n.Id == c.G("Id")))
                    n.Received = true;
                return null;
            });
            Add("/basic/complaint/", false, c =>
            {
                var content = c.S("Content")?.Trim();
                if (string.IsNullOrEmpty(content))
                    throw Fail("请输入举报描述");
                // Only task complaints are accepted, and FindTask below also fails for an unknown
                // task.
                if ((ComplaintType)c.I("Type") != ComplaintType.Task)
                    throw Fail("举报类型不正确");
                var t = FindTask(c.G("TargetId"));
                var line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} 举报呼叫 {2}“{3}”：{4}", DateTime.Now, c.User.Phone, t.Id, t.Title, content);
                S.Complaints.Add(line);
                Console.WriteLine("  " + line);
                return null;
            });
        }

        /// <summary>
        /// Used by every route that takes a task id, so an unknown id always ends in the same
        /// error.
        /// </summary>
        TaskItem FindTask(Guid id) => S.Tasks.FirstOrDefault(t => t.Id == id) ?? throw Fail("呼叫不存在或已删除");

        /// <summary>
        /// Newest first by DateCreated, which expend-expires-time resets.
        /// </summary>
        static IEnumerable<TaskItem> Newest(IEnumerable<TaskItem> tasks) => tasks.OrderByDescending(t => t.DateCreated);

        static string[] Urls(TaskItem t) => t.Images.Select(i => i.ImageUrl).ToArray();

        static string UserName(string name)
        {
            // Trimmed before the checks, so surrounding spaces pass. Inner spaces fail WORDS: "a
            // b" is refused.
            name = name?.Trim();
            if (string.IsNullOrEmpty(name))
                throw Fail("请输入昵称");
            if (!Regex.IsMatch(name, WORDS))
                throw Fail("昵称格式不正确");
            return name;
        }

        static HashSet<Guid> Ids(Call c, string empty)
        {
            // The set drops repeated ids, so a list that repeats one id counts as a single item.
            var ids = new HashSet<Guid>(c.Arr<Guid>("Value"));
            if (ids.Count == 0)
                throw Fail(empty);
            return ids;
        }

        /// <summary>Tasks a user offered on (only those assigned to him when successOnly), newest offer first.</summary>
        IEnumerable<KeyValuePair<TaskItem, Offer>> Offers(Guid userId, bool successOnly) => S.Tasks
            .Select(t => new KeyValuePair<TaskItem, Offer>(t, t.Offers.FirstOrDefault(o => o.UserId == userId)))
            .Where(x => x.Value != null && (!successOnly || x.Key.AccepterId == userId))
            .OrderByDescending(x => x.Value.DateCreated);

        /// <summary>The notices the user has not acknowledged through messagereceived; answering them counts as delivery.</summary>
        static List<object> Missed(User u, bool system)
        {
            // The test (Type == NOTIFY) == system picks NOTIFY notices when system is true, and
            // every other type when it is false.
            var missed = u.Notices.Where(n => !n.Received && (n.Type == MessageType.NOTIFY) == system).ToList();
            // Marked received as they are answered, so the next sync returns only notices added
            // after this one.
            missed.ForEach(n => n.Received = true);
            return missed.Select(n => n.Record).ToList();
        }

        /// <summary>A task notice (TaskNotifyInfo, or TaskCommentNotifyInfo with extra) kept for sync and pushed to the user.</summary>
        void SendTask(User to, MessageType type, TaskNotifyType kind, TaskItem t, User sender, string content, object extra = null)
        {
            // The same id is used in the stored info and in the record sent with it.
            var id = Guid.NewGuid();
            var info = JObject.FromObject(new { Id = id, SenderId = sender.Id, TaskId = t.Id, TaskUserId = t.UserId, Content = content });
            // Comment notices merge in CommentId, UserName, ReplyTo and DateCreated, which makes
            // them the comment kind of notice.
            if (extra != null)
                info = info.With(extra);
            Send(to, type, info, id, new
            {
                Id = id, TaskId = t.Id, TaskUserId = t.UserId, UserId = sender.Id, UserNickName = sender.NickName, UserImageUrl = sender.ImageUrl,
                Content = content, DateCreated = DateTime.Now, Type = kind
            });
        }

        /// <summary>
        /// Carries the token, so it is only answered to the user themselves, from login and
        /// checktoken.
        /// </summary>
        static JObject TokenJson(User u) => JObject.FromObject(new
        {
            u.Id, u.Phone, u.NickName, u.Gender, u.ImageUrl, u.Sign, u.Height, u.Weight, u.Birthday, u.City, u.TotalPoints, u.Token
        });

        /// <summary>TaskBase's fields.</summary>
        JObject Base(TaskItem t) => JObject.FromObject(new
        {
            t.Id, t.Title, t.Content, t.Expires, t.DateCreated, t.AccepterId, AccepterNickName = S.User(t.AccepterId)?.NickName, t.ViewCount
        });

        /// <summary>TaskUserBase's fields: TaskBase and the poster.</summary>
        JObject UserBase(TaskItem t)
        {
            // Used for lists that show the poster's name and picture with each task.
            var owner = S.User(t.UserId);
            return Base(t).With(new { t.UserId, UserNickName = owner.NickName, UserImageUrl = owner.ImageUrl });
        }

        /// <summary>A Task as the viewer sees it: the poster's phone only for the chosen accepter, the accepters' phones only for the poster.</summary>
        JObject TaskJson(TaskItem t, User viewer)
        {
            var owner = S.User(t.UserId);
            // Reference comparison: for an anonymous viewer (null) it is false, so no accepter
            // phones are shown.
            bool mine = owner == viewer;
            // Accepters are reversed and then stably sorted with the assigned offer first, so the
            // chosen accepter leads and the rest follow newest first. BadCount counts users hiding
            // this title or blocking the poster.
            return UserBase(t).With(new
            {
                UserPhone = viewer != null && t.AccepterId == viewer.Id ? owner.Phone : null,
                t.Gender, t.AgeMin, t.AgeMax, t.City, t.AddressTitle, t.Address, t.Latitude, t.Longitude, t.Images,
                Comments = Enumerable.Reverse(t.Comments).Select(x => new
                {
                    x.Id, TaskId = t.Id, x.UserId, UserNickName = S.User(x.UserId).NickName, UserImageUrl = S.User(x.UserId).ImageUrl,
                    ReplyTo = S.User(x.ToUserId)?.NickName, x.Content, x.DateCreated
                }),
                Accepters = Enumerable.Reverse(t.Offers).OrderByDescending(o => o.UserId == t.AccepterId).Select(o =>
                {
                    var u = S.User(o.UserId);
                    return new
                    {
                        TaskId = t.Id, o.UserId, UserPhone = mine ? u.Phone : null, UserNickName = u.NickName, UserImageUrl = u.ImageUrl,
                        o.DateCreated, o.Amount, o.Content, u.Latitude, u.Longitude, u.Address
                    };
                }),
                IsSelfAccepted = t.Offers.Any(o => o.UserId == viewer?.Id),
                CommentNum = t.Comments.Count,
                AccepterNum = t.Offers.Count,
                BadCount = S.Users.Count(u => u.BadTags.Any(b => b.Tag == t.Title) || u.Blacks.ContainsKey(t.UserId))
            });
        }

        /// <summary>Metres between two points.</summary>
        static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLng = (lng2 - lng1) * r;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            // Haversine on a sphere of radius 6,371,000 m: one degree of latitude comes to about
            // 111,195 m.
            return 6371000 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }

    /// <summary>
    /// Used to build answers by layering anonymous objects onto a JObject.
    /// </summary>
    static class JsonExtensions
    {
        /// <summary>Adds the properties of extra (null values left out) to the object.</summary>
        public static JObject With(this JObject j, object extra)
        {
            // Merge with default settings replaces properties of the same name and skips null
            // values. So a null UserPhone in TaskJson leaves no UserPhone property at all.
            j.Merge(JObject.FromObject(extra));
            return j;
        }
    }
}
