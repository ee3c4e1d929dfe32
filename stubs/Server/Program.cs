// Part of the replacement of the task-help service: the console program that runs it and takes commands.
using System;
using System.Text.RegularExpressions;
using System.Threading;

namespace Helper.Server
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.WriteLine("usage: mono Server.exe <port> [data folder, default ./server-data]");
                return 1;
            }
            var host = new ServiceHost();
            host.Start(port, args.Length > 1 ? args[1] : "server-data");
            Console.WriteLine("task-help service on {0}/ (set HELPER_SERVER={0}), data in {1}", host.BaseUrl, host.DataDir);
            Console.WriteLine("commands: notify <title> <content> [<link: URL or task id> [<picture URL>]] | version <code> <name> <url> | quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                int code;
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                var notify = Regex.Match(line.Trim(), @"^notify\s+(\S+)\s+(.+?)(?:\s+(https?://\S+|[0-9a-fA-F]{8}-?(?:[0-9a-fA-F]{4}-?){3}[0-9a-fA-F]{12}))?(?:\s+(https?://\S+))?$");
                if (notify.Success)   // the link and the picture are the addresses at the end of the line
                    host.Notify(notify.Groups[1].Value, notify.Groups[2].Value, notify.Groups[3].Success ? notify.Groups[3].Value : null, notify.Groups[4].Success ? notify.Groups[4].Value : null);
                else if (words[0] == "version" && words.Length == 4 && int.TryParse(words[1], out code))
                {
                    host.SetVersion(code, words[2], words[3]);
                    Console.WriteLine("  lastversion: {0} {1} {2}", code, words[2], words[3]);
                }
                else
                    Console.WriteLine("commands: notify <title> <content> [<link: URL or task id> [<picture URL>]] | version <code> <name> <url> | quit");
            }
            // Without a console (stdin closed) the service runs until it is killed.
            if (line == null)
                Thread.Sleep(Timeout.Infinite);
            host.Stop();
            return 0;
        }
    }
}
