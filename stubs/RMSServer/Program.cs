// Stand-in for the RMS server program: it loads the scheduling plug-in as the server does, hands it
// the host object, and reads typed commands, one a line, each calling the plug-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CALLABEX.RMS.Plugin.Scheduling;

namespace RMSServer
{
    public class Program
    {
        private readonly RMSHost _host;
        private readonly ISCHPlugin _plugin;
        private readonly TextWriter _out;
        private readonly Dictionary<string, Func<string[], bool>> _commands;

        public Program(RMSHost host, ISCHPlugin plugin, TextWriter output)
        {
            _host = host;
            _plugin = plugin;
            _out = output;
            _commands = new Dictionary<string, Func<string[], bool>>
            {
                { "help", Help },
                { "about", args => { _plugin.About(); return true; } },
                { "config", args => Report("config", _plugin.DisplayGlobalConfig()) },
                { "quit", args => { _plugin.Terminate(); _out.WriteLine("plug-in terminated"); return false; } },
                { "configure", Configure },
                { "roomconfig", args => { object room = Room(args); return Report("roomconfig", _plugin.DisplayRoomConfigUI(ref room)); } },
                { "sync", Sync },
                { "list", List },
                { "book", Book },
                { "extend", Extend },
                { "notify", Notify },
            };
        }

        /// <summary>
        /// Creates the plug-in class of the assembly, as the server creates the class it was registered
        /// with; the plug-in's dependencies are resolved from its folder, whatever version they carry.
        /// </summary>
        public static ISCHPlugin CreatePlugin(string assemblyFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(assemblyFile));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type type = Assembly.LoadFrom(assemblyFile).GetTypes().First(t => typeof(ISCHPlugin).IsAssignableFrom(t) && !t.IsAbstract);
            return (ISCHPlugin)Activator.CreateInstance(type);
        }

        /// <summary>Initialize with the host object, then Register; false when either fails.</summary>
        public bool Start()
        {
            object host = _host;
            if (!_plugin.Initialize(ref host)) return Report("initialize", false);
            if (!_plugin.Register()) return Report("register", false);
            _out.WriteLine("{0} {1} registered; type help for the commands", _plugin.DisplayName, _plugin.Version);
            return true;
        }

        /// <summary>Runs one command line; false once the plug-in was terminated.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            Func<string[], bool> command;
            if (!_commands.TryGetValue(words[0].ToLowerInvariant(), out command))
            {
                _out.WriteLine("unknown command {0}; type help", words[0]);
                return true;
            }
            try
            {
                return command(words.Skip(1).ToArray());
            }
            catch (Exception e)
            {
                _out.WriteLine("{0}: {1}", words[0], e.Message);
                return true;
            }
        }

        private bool Report(string call, bool result)
        {
            _out.WriteLine(result ? "{0}: ok" : "{0}: failed {1}", call, _plugin.ErrorDescription);
            return true;
        }

        private Room Room(string[] args)
        {
            Room room = args.Length > 0 ? _host.FindRoom(int.Parse(args[0])) : null;
            if (room == null) throw new ArgumentException("name a room by its id: " + string.Join(", ", _host.Data.Rooms.Select(r => r.idRoomID + " " + r.RoomName)));
            return room;
        }

        private static DateTime Utc(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        private Appointment Booking(Room room, string schedulingID)
        {
            Appointment appointment = _host.GetAppointment(schedulingID, room.idRoomID);
            if (appointment == null) throw new ArgumentException("room " + room.idRoomID + " holds no appointment " + schedulingID);
            return appointment;
        }

        /// <summary>configure ROOM MAILBOX NAME: the room page's settings for this plug-in.</summary>
        private bool Configure(string[] args)
        {
            Room room = Room(args);
            if (args.Length < 3) throw new ArgumentException("usage: configure ROOM MAILBOX-ADDRESS MAILBOX-NAME");
            _host.SaveRoomSetting(room.idRoomID, "Configured", true.ToString(), false);
            _host.SaveRoomSetting(room.idRoomID, "MailboxEmailAddress", args[1], false);
            _host.SaveRoomSetting(room.idRoomID, "MailboxName", string.Join(" ", args.Skip(2)), false);
            _out.WriteLine("room {0} uses mailbox {1}", room.idRoomID, args[1]);
            return true;
        }

        /// <summary>sync [ROOM]: one troll, over the given room or every room of this plug-in.</summary>
        private bool Sync(string[] args)
        {
            if (!_plugin.BeginTrollingProcess()) return Report("sync", false);
            IEnumerable<Room> rooms = args.Length > 0 ? new[] { Room(args) } : _host.Data.Rooms.Where(r => r.txtSchedulingPlugin == _plugin.Name);
            foreach (Room room in rooms)
            {
                DateTime troll = DateTime.UtcNow;
                room.utcCurrentTroll = troll;
                object hostRoom = room;
                bool synchronized = _plugin.ProcessAppointments(ref hostRoom);
                room.bTrollFailure = !synchronized;
                room.txtTrollFailure = synchronized ? string.Empty : _plugin.ErrorDescription;
                if (synchronized) _host.UpdateRoomTrollTime(room, troll);
                else _host.Save();
                _out.WriteLine(synchronized ? "room {0} {1}: synchronized, {2} appointments" : "room {0} {1}: failed {3}",
                    room.idRoomID, room.RoomName, _host.AppointmentCount(room.idRoomID), _plugin.ErrorDescription);
            }
            return Report("end sync", _plugin.EndTrollingProcess());
        }

        /// <summary>list ROOM: the appointments the host holds for the room.</summary>
        private bool List(string[] args)
        {
            Room room = Room(args);
            foreach (Appointment a in _host.RoomAppointments(room.idRoomID).OrderBy(a => a.utcStartTime))
            {
                _out.WriteLine("{0:yyyy-MM-dd HH:mm} - {1:HH:mm}  {2}{3}  [{4}]{5}", a.utcStartTime, a.utcEndTime, a.txtSubject,
                    string.IsNullOrEmpty(a.txtSCHAuxillary4) ? string.Empty : " / " + a.txtSCHAuxillary4, a.idSCHAppointmentID,
                    a.bRecurring ? " series " + a.txtSCHAuxillary1 : string.Empty);
            }
            _out.WriteLine("{0} appointments", _host.AppointmentCount(room.idRoomID));
            return true;
        }

        /// <summary>book ROOM START END SUBJECT: a slot posted from the room's panel (UTC times).</summary>
        private bool Book(string[] args)
        {
            Room room = Room(args);
            if (args.Length < 4) throw new ArgumentException("usage: book ROOM START END SUBJECT (times in UTC, e.g. 2030-01-31T09:00)");
            Appointment appointment = _host.CreateAppointment();
            appointment.idRoomID = room.idRoomID;
            appointment.utcStartTime = Utc(args[1]);
            appointment.utcEndTime = Utc(args[2]);
            appointment.txtSubject = string.Join(" ", args.Skip(3));
            appointment.memDetails = "Booked from the room panel";
            appointment.bManuallyEntered = true;
            object posted = appointment;
            bool booked = _plugin.AddPostedAppointment(room, ref posted, false);
            if (booked) _host.AddPostedAppointment(room, appointment);
            return Report("book", booked);
        }

        /// <summary>extend ROOM SCHEDULING-ID END: moves the end of a running meeting (UTC time).</summary>
        private bool Extend(string[] args)
        {
            Room room = Room(args);
            if (args.Length < 3) throw new ArgumentException("usage: extend ROOM SCHEDULING-ID END (UTC time)");
            Appointment appointment = Booking(room, args[1]);
            DateTime originalEnd = appointment.utcEndTime;
            appointment.utcEndTime = Utc(args[2]);
            bool extended = _plugin.ModifyAppointment(room, appointment, false);
            if (extended)
            {
                appointment.nDuration = (int)(appointment.utcEndTime - appointment.utcStartTime).TotalMinutes;
                _host.ExtendAppointment(room, appointment, true);
            }
            else
            {
                appointment.utcEndTime = originalEnd;
            }
            _host.Save();
            return Report("extend", extended);
        }

        /// <summary>notify ROOM SCHEDULING-ID: asks the plug-in to notify the organizer of a change.</summary>
        private bool Notify(string[] args)
        {
            Room room = Room(args);
            object appointment = Booking(room, args.Length > 1 ? args[1] : string.Empty);
            var booking = (Appointment)appointment;
            object notification = new Notification
            {
                Type = RMSNotificationType.Modified,
                Subject = "Changed: " + booking.txtSubject,
                MessageTo = booking.txtOrganizerAddress,
                MessageShort = booking.txtSubject + " was changed",
                MessageLong = booking.txtSubject + " in " + room.RoomName + " was changed",
                MessageHTML = "<p>" + booking.txtSubject + " in " + room.RoomName + " was changed</p>",
                MessageLog = "notification for " + booking.idSCHAppointmentID,
            };
            _out.WriteLine(_plugin.ProcessAppointmentNotification(ref appointment, ref notification) ? "notify: sent" : "notify: declined");
            return true;
        }

        private bool Help(string[] args)
        {
            _out.WriteLine("commands: " + string.Join(", ", _commands.Keys));
            return true;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: RMSServer.exe <host data file> <plug-in assembly>");
                return 2;
            }
            var program = new Program(new RMSHost(args[0]), CreatePlugin(args[1]), Console.Out);
            if (!program.Start()) return 1;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!program.Execute(line)) return 0;
            }
            program.Execute("quit");
            return 0;
        }
    }
}
