// Part of the replacement of the task-help service: the numbers of the app's enums, and the state kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Helper.Server
{
    // The app's enums as numbers on the wire (Newtonsoft writes enums as numbers). Adjust here if the app's change.
    public enum ErrorType { NoError = 0, Default = 1, UnLogin = 2, ClientInvalid = 3 }          // Response.ServerErrorType
    public enum Genders { Unknown = 0, Man = 1, Woman = 2 }                                     // Male = Man, Female = Woman
    public enum MessageType { NOTIFY, SERVER_TOKEN_CHANGED, TASK_COMMENT, TASK_ACCEPT, TASK_NEW, TASK_ASSIGN }
    public enum NotifyType { Web, TaskComment }
    public enum TaskNotifyType { Accepted, OtherAcceptSelfTask, Comment }                       // 呼叫, 成交, 评论
    public enum UserUpdateAction { UpdateAvatar, UpdateProfile, UpdatePhone, NickName, Sign, Height, Weight, Birthday, City, Image = UpdateAvatar }
    public enum ComplaintType { Task }

    public sealed class User
    {
        public Guid Id = Guid.NewGuid();
        public string Phone, NickName, ImageUrl, Sign, Height, Weight, City;
        public Genders Gender;
        public DateTime? Birthday;
        public int TotalPoints;
        public string Token, DeviceId, ClientId;
        public double Latitude, Longitude;
        public string AdCode, Address, AddressTitle;
        public DateTime? LocationTime;
        public readonly Dictionary<Guid, DateTime> Blacks = new Dictionary<Guid, DateTime>();
        public readonly List<BadTag> BadTags = new List<BadTag>();
        public readonly List<Album> Albums = new List<Album>();
        public Guid? DefaultAlbumId;
        public readonly List<Notice> Notices = new List<Notice>();
    }

    public sealed class BadTag { public Guid Id = Guid.NewGuid(); public string Tag; public DateTime DateCreated = DateTime.Now; }
    public sealed class Album { public Guid Id = Guid.NewGuid(); public string ImageUrl; public DateTime DateCreated = DateTime.Now; }
    public sealed class ImageInfo { public string ImageUrl { get; set; } public int Width { get; set; } public int Height { get; set; } }
    public sealed class Comment { public Guid Id = Guid.NewGuid(); public Guid UserId; public Guid? ToUserId; public string Content; public DateTime DateCreated = DateTime.Now; }
    public sealed class Offer { public Guid UserId; public int Amount; public string Content; public DateTime DateCreated = DateTime.Now; }
    public sealed class CheckCode { public Guid Id = Guid.NewGuid(); public string Phone, Code; public DateTime Created = DateTime.Now; public bool Used; }

    /// <summary>A message sent to a user that the app acknowledges (task notices, system notices); Record is its sync shape.</summary>
    public sealed class Notice { public Guid Id; public MessageType Type; public object Record; public bool Received; }

    public sealed class TaskItem
    {
        public Guid Id = Guid.NewGuid();
        public Guid UserId;
        public string Title, Content, City, AdCode, Address, AddressTitle;
        public List<ImageInfo> Images;
        public int Expires, AgeMin, AgeMax, ViewCount;
        public DateTime DateCreated = DateTime.Now;
        public double Latitude, Longitude;
        public Genders Gender;
        public Guid? AccepterId;
        public readonly List<Comment> Comments = new List<Comment>();
        public readonly List<Offer> Offers = new List<Offer>();

        public bool IsExpired => Expires > 0 && DateTime.Now >= DateCreated.AddMinutes(Expires);
    }

    public sealed class State
    {
        public readonly List<User> Users = new List<User>();
        public readonly List<TaskItem> Tasks = new List<TaskItem>();
        public readonly Dictionary<Guid, CheckCode> Codes = new Dictionary<Guid, CheckCode>();
        public readonly List<string> Complaints = new List<string>();
        public object Version;   // {Code, Name, Url} as AppVersion reads it; null = no newer version

        public User User(Guid? id) => id == null ? null : Users.FirstOrDefault(u => u.Id == id);

        /// <summary>A phone shows to its owner, to a poster for users who offered on his tasks, and to a task's chosen accepter for its poster.</summary>
        public bool CanSeePhone(User viewer, User u) => viewer == u || Tasks.Any(t =>
            (t.UserId == viewer.Id && t.Offers.Any(o => o.UserId == u.Id)) || (t.UserId == u.Id && t.AccepterId == viewer.Id));
    }
}
