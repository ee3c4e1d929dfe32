// Part of the replacement of the task-help service: the push service that the device's push SDK stand-in talks to.
//
// Endpoints (plain JSON, no envelope, no token; the app itself does not call them):
//   POST /push/register                                           -> {"ClientId":"..."}  a new client id, empty queue, no tags
//   POST /push/tags   {"ClientId":"...","Tags":["110000","110105"]} -> {"Result":0}; unknown client id -> 404 {"Result":1}
//   GET  /push/fetch?clientid=...                                 -> ["<payload>", ...] oldest first, and empties the queue;
//                                                                    unknown client id -> 404 []
// A payload is the JSON of a MessageEntity {Type, Body}: Type is the MessageType number, Body the JSON text of a
// NotifyMessage, TaskCommentNotifyInfo, TaskNotifyInfo or NewTaskInfo (null for SERVER_TOKEN_CHANGED), as
// RemoteNotification parses it. The service queues each message for the client id the user bound with /user/pushclientid/:
//   TASK_ACCEPT -> the task's owner; TASK_ASSIGN -> the chosen accepter; TASK_COMMENT -> the owner and the user replied to,
//   never the sender; TASK_NEW -> users whose client's tags hold the task's AdCode, unless they blocked the poster or
//   dislike the title, never the poster; NOTIFY -> every user; SERVER_TOKEN_CHANGED -> the old device when the user signs
//   in on another one.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Helper.Server
{
    public sealed class PushService
    {
        sealed class Client { public HashSet<string> Tags = new HashSet<string>(); public List<string> Queue = new List<string>(); }

        readonly Dictionary<string, Client> _clients = new Dictionary<string, Client>();

        public string Register()
        {
            var id = Guid.NewGuid().ToString("N");
            _clients[id] = new Client();
            return id;
        }

        /// <summary>Client ids whose tags hold the tag.</summary>
        public IEnumerable<string> Tagged(string tag) => _clients.Where(c => c.Value.Tags.Contains(tag)).Select(c => c.Key).ToList();

        /// <summary>Queues a message for a registered client id; others are dropped (the device is not there).</summary>
        public bool Enqueue(string clientId, MessageType type, object body)
        {
            Client c;
            if (clientId == null || !_clients.TryGetValue(clientId, out c))
                return false;
            c.Queue.Add(JsonConvert.SerializeObject(new { Type = type, Body = body == null ? null : JsonConvert.SerializeObject(body) }));
            return true;
        }

        /// <summary>Answers a /push/ request: the HTTP status, and the JSON text in json.</summary>
        public int Handle(string method, string path, string clientId, string body, out string json)
        {
            Client c;
            switch (method + " " + path.TrimEnd('/'))
            {
                case "POST /push/register":
                    json = JsonConvert.SerializeObject(new { ClientId = Register() });
                    return 200;
                case "POST /push/tags":
                    var q = JObject.Parse(body);
                    if (!_clients.TryGetValue((string)q["ClientId"] ?? "", out c))
                    {
                        json = "{\"Result\":1}";
                        return 404;
                    }
                    c.Tags = new HashSet<string>(q["Tags"]?.ToObject<string[]>() ?? new string[0]);
                    json = "{\"Result\":0}";
                    return 200;
                case "GET /push/fetch":
                    if (!_clients.TryGetValue(clientId ?? "", out c))
                    {
                        json = "[]";
                        return 404;
                    }
                    json = JsonConvert.SerializeObject(c.Queue);
                    c.Queue.Clear();
                    return 200;
            }
            json = "{}";
            return 404;
        }
    }
}
