// Test helpers: the service replacement in-process (HELPER_SERVER points at it before the app's Constants are read: call
// Fresh from a test class's constructor, not from a method that names Constants) and a fresh device per test.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Android.App;
using Android.Host;
using Helper.Mobile.User;
using Xunit;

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

        /// <summary>The app starts again on the same device: what it keeps in memory is gone.</summary>
        public static void Restart() => typeof(UserToken).GetField("_token", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        static string NewDir(string name) => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "helper-tests", name + "-" + Guid.NewGuid().ToString("N"))).FullName;
    }
}
