// Stand-in for the Android device: a console program that loads the app (Helper.Mobile.Android.App, next to it), starts it through
// the activity host (Android.Host.AppHost: the [Application] class, then the MAIN/LAUNCHER activity), prints the screen after each
// command and takes the user's commands, one a line, from the console or a piped script (echoed). Settings (options, else the
// environment): --data <folder> (HELPER_DATA, default device-data), --server <url> (HELPER_SERVER, the service the app and the
// push stand-in talk to), --location <POI name of stubs/Sdk/pois.tsv | none> (default: the AMap location stand-in's fix).
// The camera is <data>/camera (a shot is its newest picture, or one drawn when it is empty), the gallery <data>/gallery.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Host;
using Com.Amap.Api.Location;

namespace Helper.Device
{
    static class Program
    {
        const string Help = "commands: tap <id|list#row|list#row/id|\"text\"> | long <id> | type <id> <text> | check <id> [off] | menu <item id|title>"
            + " | back | allow | deny | notifications | tapnotification <n> | scroll <id> (a list to its end, a pager to its next page)"
            + " | refresh <id> | link <id> <text|url> | show | wait [ms] | quit | help";

        static int Main(string[] args)
        {
            var data = Environment.GetEnvironmentVariable("HELPER_DATA") ?? "device-data";
            for (int i = 0; i < args.Length; i += 2)
            {
                var value = i + 1 < args.Length ? args[i + 1] : null;
                if (args[i] == "--data" && value != null) data = value;
                else if (args[i] == "--server" && value != null) Environment.SetEnvironmentVariable("HELPER_SERVER", value);   // before the app's Constants load
                else if (args[i] == "--location" && value != null && (value == "none" || AMapLocationClient.At(value) != null)) AMapLocationClient.DeviceLocation = AMapLocationClient.At(value);
                else
                {
                    Console.WriteLine("usage: mono Device.exe [--data <folder>] [--server <url>] [--location <POI name of pois.tsv|none>]");
                    return 1;
                }
            }
            Application.DataDir = Path.GetFullPath(data);
            foreach (var dir in new[] { "camera", "gallery" }) Directory.CreateDirectory(Path.Combine(Application.DataDir, dir));
            AppHost.ExternalHandler = Camera;
            Console.WriteLine("device: data in {0}, service {1}", Application.DataDir, Environment.GetEnvironmentVariable("HELPER_SERVER") ?? "(none: HELPER_SERVER not set)");
            try { AppHost.Start(Assembly.Load("Helper.Mobile.Android.App")); }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("? " + e.Message);
                return 1;
            }
            Show();
            var script = Console.IsInputRedirected;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (script) Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { if (Do(line)) Show(); }
                catch (Exception e) { Console.WriteLine("? " + e.Message); }
            }
            return 0;
        }

        static int shownExternals;

        static void Show()
        {
            AppHost.WaitIdle();
            Console.Write(AppHost.Render());
            foreach (var i in AppHost.ExternalIntents.Skip(shownExternals))
                Console.WriteLine(i.Data?.ToString().StartsWith("tel:") == true ? "拨打 " + i.Data.ToString().Substring(4)
                    : i.Type == "application/vnd.android.package-archive" ? "安装 " + i.Data
                    : i.Action == "android.media.action.IMAGE_CAPTURE" ? "拍照 " + i.GetParcelableExtra("output") : "外部 " + i);
            shownExternals = AppHost.ExternalIntents.Count;
        }

        /// <summary>Does one command; false when there is no screen to print.</summary>
        static bool Do(string line)
        {
            var words = line.Split(new[] { ' ' }, 2);
            var arg = words.Length > 1 ? words[1].Trim() : "";
            var parts = arg.Split(new[] { ' ' }, 2);
            switch (words[0])
            {
                case "tap": AppHost.Tap(View(arg)); break;
                case "long": AppHost.LongPress(View(arg)); break;
                case "type": AppHost.Type(View(parts[0]), parts.Length > 1 ? parts[1] : ""); break;
                case "check": AppHost.Check(View(parts[0]), parts.Length < 2 || parts[1] != "off"); break;
                case "menu": AppHost.ChooseMenu(arg); break;
                case "back": AppHost.Back(); break;
                case "allow": AppHost.Answer(true); break;
                case "deny": AppHost.Answer(false); break;
                case "notify":
                case "notifications":
                    foreach (var n in NotificationManager.Posted) Console.WriteLine("notification {0}: {1}", n.Key, n.Value);
                    return false;
                case "tapnotification": AppHost.TapNotification(int.Parse(arg)); break;
                case "scroll": AppHost.ScrollToEnd(View(arg)); break;
                case "refresh": AppHost.PullToRefresh(View(arg)); break;
                case "link": AppHost.FollowLink(View(parts[0]), parts.Length > 1 ? parts[1] : ""); break;
                case "show": break;
                case "wait": System.Threading.Thread.Sleep(int.TryParse(arg, out var ms) ? ms : 0); break;
                default: Console.WriteLine(Help); return false;
            }
            return true;
        }

        static Android.Views.View View(string path) => AppHost.Find(path) ?? throw new InvalidOperationException("No view " + path + " on the screen");

        /// <summary>The camera app: writes a picture to the output the app asked for.</summary>
        static Tuple<Result, Intent> Camera(Intent intent)
        {
            if (intent.Action != "android.media.action.IMAGE_CAPTURE") return null;
            var output = new Uri(intent.GetParcelableExtra("output").ToString()).LocalPath;
            var shot = new DirectoryInfo(Path.Combine(Application.DataDir, "camera")).GetFiles().OrderBy(f => f.LastWriteTimeUtc).LastOrDefault();
            if (shot != null) File.Copy(shot.FullName, output, true);
            else
                using (var bitmap = new Bitmap(640, 480))
                {
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.SteelBlue);
                        g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SystemFonts.DefaultFont, Brushes.White, 20, 20);
                    }
                    bitmap.Save(output, ImageFormat.Jpeg);
                }
            return Tuple.Create(Result.Ok, (Intent)null);
        }
    }
}
