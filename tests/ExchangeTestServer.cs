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

        public static XElement Appointment(XElement root, string id) =>
            root.Descendants("Appointment").Single(a => (string)a.Attribute("Id") == id);

        public void Dispose() => _server.Stop();
    }
}
