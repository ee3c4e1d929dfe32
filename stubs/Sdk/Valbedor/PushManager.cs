// Stands in for the Java side of the push SDK's com.valbedor.sdk.PushManager: the device's push client. initialize registers the
// device with the push service (the service replacement at HELPER_SERVER: POST /push/register), sends the app's receiver the
// client id (the GET_CLIENTID broadcast), then fetches the device's queue every second (GET /push/fetch) and sends each payload
// (the GET_MSG_DATA broadcast, UTF-8 bytes). It polls while the app that initialized it is the device's app on the same data
// folder (a new start of the app is a fresh install). Without HELPER_SERVER it stays unregistered.
using System;
using System.Net;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Runtime;
using Com.Valbedor.Sdk;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Application = Android.App.Application;

namespace Sdk.Valbedor
{
    [JavaClass("com/valbedor/sdk/PushManager")]
    public sealed class PushManager
    {
        const int NotRegistered = 1;   // setTag answers the service's Result; the app counts 0 as success
        const string AppAction = "com.valbedor.sdk.action.YOUR_GETUI_APP_ID";   // the app id the app's receiver listens on

        static readonly PushManager instance = new PushManager();
        static string server, clientId;

        [JavaMethod("getInstance", "()Lcom/valbedor/sdk/PushManager;")]
        static PushManager GetInstance() => instance;

        [JavaMethod("initialize", "(Landroid/content/Context;)V")]
        void Initialize(Context context)
        {
            clientId = null;
            server = Environment.GetEnvironmentVariable("HELPER_SERVER")?.TrimEnd('/');
            if (string.IsNullOrEmpty(server)) return;
            var app = Application.Context;
            var dir = Application.DataDir;
            new Thread(() => Poll(server, context, () => Application.Context == app && Application.DataDir == dir)) { IsBackground = true, Name = "push" }.Start();
        }

        static void Poll(string server, Context context, Func<bool> current)
        {
            string id = null;
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
                while (current())
                {
                    try
                    {
                        if (id == null)
                        {
                            id = (string)JObject.Parse(web.UploadString(server + "/push/register", ""))["ClientId"];
                            var registered = id;
                            Send(context, current, () => clientId = registered, new Intent(AppAction).PutExtra("action", PushConsts.GET_CLIENTID).PutExtra("clientid", id));
                        }
                        foreach (var payload in JsonConvert.DeserializeObject<string[]>(web.DownloadString(server + "/push/fetch?clientid=" + id)))
                            Send(context, current, null, new Intent(AppAction).PutExtra("action", PushConsts.GET_MSG_DATA).PutExtra("payload", Encoding.UTF8.GetBytes(payload)));
                    }
                    catch (WebException) { }   // the service is not there (yet): try again
                    Thread.Sleep(1000);
                }
        }

        // on the main thread, so that a new start of the app (also on it) ends the delivery of this one
        static void Send(Context context, Func<bool> current, Action before, Intent intent) => JavaVM.PostToMainThread(() =>
        {
            if (!current()) return;
            before?.Invoke();
            context.SendBroadcast(intent);
        });

        [JavaMethod("getClientid", "(Landroid/content/Context;)Ljava/lang/String;")]
        string GetClientid(Context context) => clientId;

        [JavaMethod("setTag", "(Landroid/content/Context;[Lcom/valbedor/sdk/Tag;)I")]
        int SetTag(Context context, Tag[] tags)
        {
            if (clientId == null) return NotRegistered;
            try
            {
                using (var web = new WebClient { Encoding = Encoding.UTF8 })
                    return (int)JObject.Parse(web.UploadString(server + "/push/tags", JsonConvert.SerializeObject(new { ClientId = clientId, Tags = Array.ConvertAll(tags, t => t.Name) })))["Result"];
            }
            catch (WebException) { return NotRegistered; }
        }
    }
}
