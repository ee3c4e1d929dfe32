// Test helpers: the service replacement in-process (HELPER_SERVER points at it before the app's Constants are read: call
// Fresh from a test class's constructor, not from a method that names Constants) and a fresh device per test.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Host;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Location;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Xunit;
using Task = System.Threading.Tasks.Task;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Helper.Tests
{
    static class TestDevice
    {
        static readonly Lazy<Helper.Server.ServiceHost> server = new Lazy<Helper.Server.ServiceHost>(() =>
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var host = new Helper.Server.ServiceHost();
            host.Start(port, NewDir("server"));
            Environment.SetEnvironmentVariable("HELPER_SERVER", host.BaseUrl);
            return host;
        });

        public static Helper.Server.ServiceHost Server => server.Value;

        /// <summary>A device that starts for the first time: an empty data folder, no signed-in user in memory. An app left
        /// open by an earlier test is closed first, on its own device.</summary>
        public static void Fresh()
        {
            _ = Server;
            if (AppHost.Activities.Count > 0)
            {
                AppHost.Run(() => { foreach (var a in AppHost.Activities) a.Finish(); });
                AppHost.WaitIdle();
            }
            Application.DataDir = NewDir("device");
            Restart();
        }

        /// <summary>A fresh device where the app's start-up has set up its database, and no one signed in (a login needs the
        /// tables).</summary>
        public static void NewDevice()
        {
            Fresh();
            var started = new BlockingCollection<string>();
            Helper.Mobile.Data.Database.CheckAndInitialize(started.Add);
            Assert.True(started.TryTake(out var error, 10000));
            Assert.Equal("", error);
        }

        /// <summary>The app starts again on the same device: what it keeps in memory is gone.</summary>
        public static void Restart()
        {
            typeof(UserToken).GetField("_token", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(Helper.Mobile.Location.LocationManager).GetField("_cacheTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
        }

        /// <summary>Calls an app method that answers through a callback, and waits for the answer.</summary>
        public static Response Wait(Action<Action<Response>> call)
        {
            var results = new BlockingCollection<Response>();
            call(results.Add);
            Assert.True(results.TryTake(out var r, 10000));
            return r;
        }

        /// <summary>Asks for a code as the login screen does; the code is read from the service's SMS outbox.</summary>
        public static (string Code, Guid Id) SendCode(string phone)
        {
            var sent = Wait(done => UserToken.GetLoginCheckCode(phone, done));
            Assert.True(sent.IsSuccess, sent.ErrorMessage);
            return (OutboxCode(phone), sent.ResponseText.ToGuid());
        }

        /// <summary>The last check code the service "sent" to a phone.</summary>
        public static string OutboxCode(string phone) => Regex.Match(File.ReadAllLines(Path.Combine(Server.DataDir, "outbox.txt"))
            .Last(l => l.Contains(" " + phone + " ")), @"验证码是(\d+)").Groups[1].Value;

        /// <summary>Signs in on this device through the app's UserToken, as the login screen does.</summary>
        public static UserToken SignIn(string phone)
        {
            var (code, id) = SendCode(phone);
            var login = Wait(done => UserToken.Login(phone, code, id, done));
            Assert.True(login.IsSuccess, login.ErrorMessage);
            return UserToken.CurrentToken;
        }

        /// <summary>The app starts on the device: the permission prompt (on the device's first start) is allowed, and the main
        /// screen (or, for a signed-in user with no gender yet, the new-user screen) follows.</summary>
        public static void StartApp()
        {
            AppHost.Start(typeof(MainActivity).Assembly);
            Assert.True(AppHost.WaitFor(() => AppHost.Prompt != null || !(AppHost.CurrentActivity is StartupActivity)));
            if (AppHost.Prompt != null) AppHost.Answer(true);
            Assert.True(AppHost.WaitFor(() => !(AppHost.CurrentActivity is StartupActivity)));
        }

        /// <summary>Sends a request that has to succeed, and gives the answer.</summary>
        public static async Task<Response> Ok(Request request)
        {
            var r = await request.PostAsyncWait();
            Assert.True(r.IsSuccess, r.ErrorMessage);
            return r;
        }

        /// <summary>Posts a task at a place, as the signed-in user or the one given.</summary>
        public static async Task<Guid> PostTask(LocationInfo place, string title, string content, int expires = 1440, UserToken user = null)
        {
            var request = new NewTaskRequest(Constants.SERVER_TASK_NEW) { Location = place, Title = title, Content = content, Expires = expires };
            if (user != null)
                request.Client = new ClientInfo(user);
            await Ok(request);
            return request.Id;
        }

        /// <summary>Runs the steps while the service is unreachable, then starts it again on its port and data.</summary>
        public static void Offline(Action steps)
        {
            Server.Stop();
            try { steps(); }
            finally { Server.Start(new Uri(Server.BaseUrl).Port, Server.DataDir); }
        }

        /// <summary>Holds the app's requests that match until the returned call lets them go (it waits for their answers): the app's
        /// one HttpClient is swapped for one that holds them, and put back then.</summary>
        public static Action Hold(Func<HttpRequestMessage, bool> held)
        {
            var field = typeof(Helper.Mobile.Http.HttpClient).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static);
            var gate = new Gate(held);
            var app = field.GetValue(null);
            field.SetValue(null, new System.Net.Http.HttpClient(gate));
            return () =>
            {
                field.SetValue(null, app);
                gate.Open.SetResult(true);
                Assert.True(Task.WhenAll(gate.Held).Wait(10000));
                Task.Delay(300).Wait();   // the app's callback posts to the UI thread
                AppHost.WaitIdle();
            };
        }

        sealed class Gate : DelegatingHandler
        {
            readonly Func<HttpRequestMessage, bool> held;
            internal readonly TaskCompletionSource<bool> Open = new TaskCompletionSource<bool>();
            internal readonly ConcurrentBag<Task> Held = new ConcurrentBag<Task>();
            public Gate(Func<HttpRequestMessage, bool> held) : base(new HttpClientHandler()) { this.held = held; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                if (!held(request)) return base.SendAsync(request, cancellationToken);
                var answer = Open.Task.ContinueWith(_ => base.SendAsync(request, cancellationToken)).Unwrap();
                Held.Add(answer);
                return answer;
            }
        }

        static string NewDir(string name) => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "helper-tests", name + "-" + Guid.NewGuid().ToString("N"))).FullName;
    }
}
