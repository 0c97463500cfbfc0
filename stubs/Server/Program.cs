// Stand-in for the app's back-end servers: starts the replacement server and keeps it running.
using System;
using System.Threading;

namespace OBRIVIK.MOB.PRO.Stubs
{
    public static class Program
    {
        /// <summary>
        /// Serves until Ctrl+C.
        /// </summary>
        public static void Main(string[] args)
        {
            var server = new Server();
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            server.Start();
            Console.WriteLine($"Listening on {server.BaseUrl} ({server.State.Users.Count} users, {server.State.Cards.Count} cards); Ctrl+C stops.");
            stop.Wait();
            server.Stop();
        }
    }
}
