/*
 * Entry point that takes an optional settings path from the arguments. Without -console it hands
 * the service to the service controller. With -console it starts the service directly, keeps it
 * running until Enter or Ctrl+C, and then stops it.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace BelveNex.BPAServer
{
    public static class Program
    {
        /// <summary>
        /// BPAServer.exe [-console] [settings file]: with -console it runs in the terminal until Enter or Ctrl+C;
        /// without it, as a service (Windows, or mono-service).
        /// </summary>
        public static int Main(string[] args)
        {
            // The first argument other than -console is the settings path wherever it stands:
            // '-console cfg.xml' and 'cfg.xml -console' both give cfg.xml. With no such argument
            // the path is left unchanged.
            string theSettingsPath = args.FirstOrDefault(theArg => theArg != "-console");
            if (theSettingsPath != null)
                ServerBase.ServerConfigPath = theSettingsPath;

            BPAService theService = new BPAService();
            if (!args.Contains("-console"))
            {
                ServiceBase.Run(theService);
                return 0;
            }

            try
            {
                theService.Start(args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                // A failed start, such as unreadable settings, prints only the message and exits
                // with 1.
                return 1;
            }

            ManualResetEvent theStop = new ManualResetEvent(false);
            // Cancelling the event keeps Ctrl+C from ending the process, so Stop below still runs.
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; theStop.Set(); };
            // A background thread does not keep the process alive. When input is closed, ReadLine
            // returns null and only Ctrl+C can stop the server.
            new Thread(() => { if (Console.ReadLine() != null) theStop.Set(); }) { IsBackground = true }.Start();
            Console.WriteLine("The server is running. Press Enter or Ctrl+C to stop.");
            theStop.WaitOne();

            theService.Stop();
            return 0;
        }
    }
}
