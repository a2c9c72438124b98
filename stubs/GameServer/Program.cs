// Stand-in for the game's servers: starts the CDN (and game servers) on loopback and runs until stopped.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public const int CdnPort = 9180;

        public static void Main(string[] args)
        {
            Start();
            Thread.Sleep(Timeout.Infinite);
        }

        // Starts every server of the stand-in (tests call this in-process).
        public static void Start()
        {
            string cdnRoot = Path.Combine(AppContext.BaseDirectory, "cdn");
            CdnServer cdn = new CdnServer(cdnRoot, CdnPort);
            cdn.Start();
            Console.WriteLine("[server] cdn on http://127.0.0.1:" + CdnPort + "/ from " + cdnRoot);
        }
    }
}
