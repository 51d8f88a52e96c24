// Stand-in for the RMS server program: loads its data file and hosts the scheduling plug-in.
using System;

namespace RMSServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: RMSServer.exe <host data file>");
                return 2;
            }
            var host = new RMSHost(args[0]);
            foreach (Room room in host.Data.Rooms)
            {
                Console.WriteLine("room {0}: {1}", room.idRoomID, room.RoomName);
            }
            return 0;
        }
    }
}
