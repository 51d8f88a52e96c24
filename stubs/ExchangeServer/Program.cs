// Stand-in for an Exchange server: serves the mailboxes of a data file over HTTPS on 127.0.0.1.
using System;
using System.Threading;

namespace ExchangeServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ExchangeServer.exe <data file> <port>");
                return 2;
            }
            var server = new HttpsServer(args[0], int.Parse(args[1]));
            server.Start();
            Console.WriteLine("Exchange stand-in listening on https://127.0.0.1:{0}/EWS/Exchange.asmx", server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
