using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ExchangeServer;

namespace CALLABEX.Tests
{
    /// <summary>The Exchange server stand-in on a free port of 127.0.0.1, over a copy of its sample data.</summary>
    public sealed class ExchangeTestServer : IDisposable
    {
        public readonly string DataFile = Path.Combine(Path.GetTempPath(), "exchange-" + Guid.NewGuid().ToString("N") + ".xml");
        readonly HttpsServer _server;

        public ExchangeTestServer()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-exchange.xml"), DataFile);
            _server = new HttpsServer(DataFile, 0);
            _server.Start();
        }

        public string Url => "https://127.0.0.1:" + _server.Port + "/EWS/Exchange.asmx";

        /// <summary>Edits the data file as an administrator would between two syncs.</summary>
        public void Edit(Action<XElement> edit)
        {
            XDocument data = XDocument.Load(DataFile);
            edit(data.Root);
            data.Save(DataFile);
        }

        /// <summary>
        /// Changes the board room's mailbox: an item added, one changed, one deleted, an occurrence of
        /// the daily standup deleted and one moved. Returns the two occurrences' original starts.
        /// </summary>
        public (DateTime deleted, DateTime moved) ChangeTheBoardRoom()
        {
            DateTime tomorrow = DateTime.UtcNow.Date.AddDays(1);
            DateTime deletedStart = tomorrow.AddDays(1).AddHours(8.5), movedStart = tomorrow.AddDays(2).AddHours(8.5);
            Edit(root =>
            {
                XElement board = root.Elements("Mailbox").Single(m => (string)m.Attribute("Address") == "boardroom@example.com");
                board.Add(new XElement("Appointment", new XAttribute("Id", "AAMk-board-new"), new XAttribute("Subject", "Interview"),
                    new XAttribute("Start", "today+3 11:00"), new XAttribute("End", "today+3 12:00"), new XElement("Body", "Candidate")));
                Appointment(root, "AAMk-board-planning").SetAttributeValue("Subject", "Quarterly planning (moved)");
                Appointment(root, "AAMk-board-budget").Remove();
                XElement master = Appointment(root, "AAMk-board-standup");
                master.Add(new XElement("DeletedOccurrence", new XAttribute("OriginalStart", deletedStart.ToString("o"))));
                master.Add(new XElement("ModifiedOccurrence", new XAttribute("OriginalStart", movedStart.ToString("o")),
                    new XAttribute("Start", movedStart.AddHours(1).ToString("o")), new XAttribute("End", movedStart.AddHours(1.25).ToString("o")),
                    new XAttribute("Subject", "Standup (late)")));
            });
            return (deletedStart, movedStart);
        }

        public static XElement Appointment(XElement root, string id) =>
            root.Descendants("Appointment").Single(a => (string)a.Attribute("Id") == id);

        public void Dispose() => _server.Stop();
    }
}
