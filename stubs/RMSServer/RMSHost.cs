// Stand-in for the RMS server's host object, the one handed to a plug-in's Initialize.
// Settings, rooms and appointments live in the data file given on the command line.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using CALLABEX.RMS.Plugin;

namespace RMSServer
{
    [XmlRoot("RMSHost")]
    public class HostData
    {
        public string Owner = "RMS Stand-in";
        public bool SMTPEnabled = true;
        /// <summary>Key of the host's own string encryption, made on first use.</summary>
        public string HostKey;
        public List<TimeZoneEntry> TimeZones = new List<TimeZoneEntry>();
        public List<Room> Rooms = new List<Room>();
        public List<Setting> Settings = new List<Setting>();
        public List<Setting> RoomSettings = new List<Setting>();
        public List<Appointment> Appointments = new List<Appointment>();
    }

    public class RMSHost
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(HostData));
        private readonly string _dataFile;

        public HostData Data { get; private set; }

        public RMSHost(string dataFile)
        {
            _dataFile = dataFile;
            using (var stream = File.OpenRead(dataFile))
            {
                Data = (HostData)Serializer.Deserialize(stream);
            }
        }

        public void Save()
        {
            using (var stream = File.Create(_dataFile))
            {
                Serializer.Serialize(stream, Data);
            }
        }

        public Room FindRoom(int roomID)
        {
            return Data.Rooms.Find(r => r.idRoomID == roomID);
        }

        public List<Appointment> RoomAppointments(long roomID)
        {
            return Data.Appointments.FindAll(a => a.idRoomID == roomID);
        }

        #region Properties

        public bool SMTPEnabled { get { return Data.SMTPEnabled; } }

        public string Owner { get { return Data.Owner; } }

        /// <summary>Set by the operator to ask a running plug-in to stop.</summary>
        public bool Abort { get; set; }

        public TimeManager TimeMgr { get { return Data.TimeZones.Count == 0 ? null : new TimeManager(this); } }

        #endregion

        #region Settings

        private string Load(List<Setting> settings, int roomID, string key, object defaultValue, bool encrypt)
        {
            Setting setting = settings.Find(s => s.RoomID == roomID && s.Key == key);
            if (setting == null || setting.Value == null) return defaultValue == null ? null : defaultValue.ToString();
            return encrypt ? DecryptString(setting.Value) : setting.Value;
        }

        private bool Store(List<Setting> settings, int roomID, string key, object value, bool encrypt)
        {
            settings.RemoveAll(s => s.RoomID == roomID && s.Key == key);
            string text = value == null ? null : value.ToString();
            settings.Add(new Setting { RoomID = roomID, Key = key, Value = encrypt && text != null ? EncryptString(text) : text });
            Save();
            return true;
        }

        public bool SaveSetting(string KeyName, object Value, bool Encrypt)
        {
            return Store(Data.Settings, 0, KeyName, Value, Encrypt);
        }

        public string LoadSetting(string KeyName, object DefaultValue, bool Encrypt)
        {
            return Load(Data.Settings, 0, KeyName, DefaultValue, Encrypt);
        }

        public bool ClearSetting(string KeyName)
        {
            bool removed = Data.Settings.RemoveAll(s => s.Key == KeyName) > 0;
            Save();
            return removed;
        }

        public bool SaveRoomSetting(int RoomID, string KeyName, string Value, bool Encrypt)
        {
            return Store(Data.RoomSettings, RoomID, KeyName, Value, Encrypt);
        }

        public string LoadRoomSetting(int RoomID, string KeyName, string DefaultValue, bool Encrypt)
        {
            return Load(Data.RoomSettings, RoomID, KeyName, DefaultValue, Encrypt);
        }

        #endregion

        #region Debugging

        public bool DebugPost(short MessageType, string Message, int Extended)
        {
            Console.WriteLine("[{0}] {1}{2}", (RMSDebugMessageType)MessageType, new string(' ', 2 * Math.Max(0, Extended)), Message);
            return true;
        }

        #endregion

        #region Appointments

        public Appointment CreateAppointment()
        {
            return new Appointment();
        }

        public void AddAppointment(Appointment appointment)
        {
            appointment.idAppointmentID = Data.Appointments.Count == 0 ? 1 : NextAppointmentID();
            appointment.utcCreated = appointment.utcCreated == DateTime.MinValue ? DateTime.UtcNow : appointment.utcCreated;
            Data.Appointments.Add(appointment);
            Save();
        }

        private int NextAppointmentID()
        {
            int max = 0;
            foreach (Appointment a in Data.Appointments) max = Math.Max(max, a.idAppointmentID);
            return max + 1;
        }

        /// <summary>Replaces the stored appointment with the same scheduling id in the same room, or adds it.</summary>
        public void ModifyAppointment(Appointment appointment)
        {
            int index = Data.Appointments.FindIndex(a => a.idRoomID == appointment.idRoomID && a.idSCHAppointmentID == appointment.idSCHAppointmentID);
            if (index < 0)
            {
                AddAppointment(appointment);
                return;
            }
            appointment.idAppointmentID = Data.Appointments[index].idAppointmentID;
            Data.Appointments[index] = appointment;
            Save();
        }

        /// <summary>
        /// Removes the room's appointments whose scheduling id or series id (txtSCHAuxillary1) is the
        /// id; "DELETED-OCCURRENCE,series id,start ticks" removes the one occurrence of the series.
        /// </summary>
        public bool DeleteAppointment(string SCHAppointmentID, long RoomID)
        {
            int removed;
            string[] parts = SCHAppointmentID.Split(',');
            if (parts.Length == 3 && parts[0] == "DELETED-OCCURRENCE")
            {
                long ticks = long.Parse(parts[2]);
                removed = Data.Appointments.RemoveAll(a => a.idRoomID == RoomID && a.txtSCHAuxillary1 == parts[1] && a.utcStartTime.Ticks == ticks);
            }
            else
            {
                removed = Data.Appointments.RemoveAll(a => a.idRoomID == RoomID && (a.idSCHAppointmentID == SCHAppointmentID || a.txtSCHAuxillary1 == SCHAppointmentID));
            }
            Save();
            return removed > 0;
        }

        public Appointment GetAppointment(string SCHAppointmentID, long RoomID)
        {
            return Data.Appointments.Find(a => a.idRoomID == RoomID && a.idSCHAppointmentID == SCHAppointmentID);
        }

        public int AppointmentCount(int RoomID)
        {
            return RoomAppointments(RoomID).Count;
        }

        public int AppointmentCount(int RoomID, DateTime ExpiryDate)
        {
            return RoomAppointments(RoomID).FindAll(a => a.utcEndTime > ExpiryDate).Count;
        }

        /// <summary>The conditional is evaluated as a filter expression over the room's appointments.</summary>
        public int AppointmentCount(int RoomID, DateTime ExpiryDate, string SQLConditional)
        {
            var table = new DataTable();
            var properties = typeof(AppointmentFields).GetProperties();
            foreach (var property in properties)
            {
                Type type = property.PropertyType.IsEnum ? typeof(int) : property.PropertyType;
                table.Columns.Add(property.Name, type);
            }
            foreach (Appointment appointment in RoomAppointments(RoomID).FindAll(a => a.utcEndTime > ExpiryDate))
            {
                DataRow row = table.NewRow();
                foreach (var property in properties)
                {
                    object value = property.GetValue(appointment, null);
                    row[property.Name] = property.PropertyType.IsEnum ? Convert.ToInt32(value) : (value ?? DBNull.Value);
                }
                table.Rows.Add(row);
            }
            return string.IsNullOrEmpty(SQLConditional) ? table.Rows.Count : table.Select(SQLConditional).Length;
        }

        public int UpdateAppointmentTrollTime(int RoomID, string SCHAppointmentID, DateTime TimeStamp)
        {
            List<Appointment> matching = RoomAppointments(RoomID).FindAll(a => a.idSCHAppointmentID == SCHAppointmentID);
            matching.ForEach(a => a.utcLastTroll = TimeStamp);
            Save();
            return matching.Count;
        }

        public int RemoveOldAppointments(int RoomID, DateTime TimeStamp)
        {
            int removed = Data.Appointments.RemoveAll(a => a.idRoomID == RoomID && a.utcLastTroll < TimeStamp);
            Save();
            return removed;
        }

        public bool ChangeExternalSchedulingID(string oldid, string newid, int roomid)
        {
            List<Appointment> matching = RoomAppointments(roomid).FindAll(a => a.idSCHAppointmentID == oldid);
            matching.ForEach(a => a.idSCHAppointmentID = newid);
            Save();
            return matching.Count > 0;
        }

        #endregion

        #region SQL literals

        public string EncodeSQLString(string sValue)
        {
            return "'" + (sValue ?? string.Empty).Replace("'", "''") + "'";
        }

        public string EncodeSQLDate(DateTime dtDate)
        {
            return "#" + dtDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
        }

        public string EncodeSQLBool(bool bState)
        {
            return bState ? "true" : "false";
        }

        #endregion

        #region Mail, encryption and messenger

        public bool SendEmail(string MessageTo, string MessageCC, string Subject, string Message)
        {
            Console.WriteLine("MAIL to: {0}; cc: {1}; subject: {2}{3}{4}", MessageTo, MessageCC, Subject, Environment.NewLine, Message);
            return true;
        }

        private byte[] Key()
        {
            if (Data.HostKey == null)
            {
                var key = new byte[32];
                RandomNumberGenerator.Create().GetBytes(key);
                Data.HostKey = Convert.ToBase64String(key);
                Save();
            }
            return Convert.FromBase64String(Data.HostKey);
        }

        public string EncryptString(string Text)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key();
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(Text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                var all = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(all, 0);
                cipher.CopyTo(all, aes.IV.Length);
                return Convert.ToBase64String(all);
            }
        }

        /// <summary>Reverses EncryptString; text that is not its output comes back unchanged or mangled.</summary>
        public string DecryptString(string Cypher)
        {
            try
            {
                byte[] all = Convert.FromBase64String(Cypher);
                using (var aes = Aes.Create())
                {
                    aes.Key = Key();
                    var iv = new byte[16];
                    Array.Copy(all, iv, 16);
                    aes.IV = iv;
                    byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16);
                    return Encoding.UTF8.GetString(plain);
                }
            }
            catch (Exception)
            {
                return Cypher;
            }
        }

        public bool AddPostedAppointment(Room Room, Appointment Appointment)
        {
            Console.WriteLine("MESSENGER to {0}: add posted appointment \"{1}\" {2:u} - {3:u}", Room.RoomName, Appointment.txtSubject, Appointment.utcStartTime, Appointment.utcEndTime);
            return true;
        }

        public bool ExtendAppointment(Room Room, Appointment Appointment, bool SendResponse)
        {
            Console.WriteLine("MESSENGER to {0}: extend \"{1}\" until {2:u} (response: {3})", Room.RoomName, Appointment.txtSubject, Appointment.utcEndTime, SendResponse);
            return true;
        }

        public bool EndAppointment(Room Room, Appointment Appointment, bool SendResponse)
        {
            Console.WriteLine("MESSENGER to {0}: end \"{1}\" now (response: {2})", Room.RoomName, Appointment.txtSubject, SendResponse);
            return true;
        }

        /// <summary>The routines engine, to which a plug-in adds handlers; this stand-in has none of its own.</summary>
        public object Interface()
        {
            return this;
        }

        public bool UpdateRoomTrollTime(Room Room, DateTime Timestamp)
        {
            Room.utcScheduleLastUpdated = Timestamp;
            Room.bTrolled = true;
            Save();
            return true;
        }

        #endregion
    }
}
