// Stand-in for the EWS Managed API client library: the service, its credentials and the transport.
// Requests go as small XML documents over HTTPS (HttpWebRequest) to the Exchange server stand-in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public abstract class ExchangeCredentials
    {
    }

    public class WebCredentials : ExchangeCredentials
    {
        public WebCredentials(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        internal NetworkCredential Credentials { get; private set; }
    }

    /// <summary>
    /// Presents the certificates to the server. A certificate read from Mono's store has no private
    /// key, so the stand-ins pass it in a request header instead of the TLS handshake.
    /// </summary>
    public class ClientCertificateCredentials : ExchangeCredentials
    {
        public ClientCertificateCredentials(X509CertificateCollection clientCertificates)
        {
            ClientCertificates = clientCertificates;
        }

        internal X509CertificateCollection ClientCertificates { get; private set; }
    }

    public class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType idType, string id)
        {
            IdType = idType;
            Id = id;
        }

        public ConnectingIdType IdType { get; private set; }
        public string Id { get; private set; }
    }

    public class ExchangeServerInfo
    {
        public int MajorVersion { get; internal set; }
        public int MinorVersion { get; internal set; }
        public int MajorBuildNumber { get; internal set; }
        public int MinorBuildNumber { get; internal set; }
        public string VersionString { get; internal set; }
    }

    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(ServiceError errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public ServiceError ErrorCode { get; private set; }
    }

    public class ExchangeService
    {
        internal const string CertificateHeader = "X-Client-Certificate";

        public ExchangeService(ExchangeVersion requestedServerVersion)
            : this(requestedServerVersion, TimeZoneInfo.Local)
        {
        }

        /// <summary>Times without a kind are taken to be in the given zone; the server works in UTC.</summary>
        public ExchangeService(ExchangeVersion requestedServerVersion, TimeZoneInfo timeZone)
        {
            RequestedServerVersion = requestedServerVersion;
            TimeZone = timeZone;
        }

        public ExchangeVersion RequestedServerVersion { get; private set; }
        public TimeZoneInfo TimeZone { get; private set; }
        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }
        public ExchangeServerInfo ServerInfo { get; private set; }

        #region Operations

        public EmailAddressCollection GetRoomLists()
        {
            return new EmailAddressCollection(ReadAddresses(Call(Request("GetRoomLists"))));
        }

        public Collection<EmailAddress> GetRooms(EmailAddress emailAddress)
        {
            return new Collection<EmailAddress>(ReadAddresses(Call(Request("GetRooms", new XAttribute("Address", emailAddress.Address)))));
        }

        public ChangeCollection<ItemChange> SyncFolderItems(FolderId syncFolderId, PropertySet propertySet, IEnumerable<ItemId> ignoredItemIds,
            int maxChangesReturned, SyncFolderItemsScope syncScope, string syncState)
        {
            // The ignored item ids and the sync scope are never sent in this stub. The EWS Managed
            // API passes the ids so that their changes are left out of the result, and the scope
            // decides whether associated items are included.
            XElement response = Call(Request("SyncFolderItems", new XAttribute("Folder", syncFolderId.Key), new XAttribute("MaxChanges", maxChangesReturned),
                new XAttribute("SyncState", syncState ?? string.Empty), BodyTypeOf(propertySet)));
            var changes = new ChangeCollection<ItemChange>((string)response.Attribute("SyncState"), (bool)response.Attribute("More"));
            foreach (XElement change in response.Elements("Change"))
            {
                var type = (ChangeType)Enum.Parse(typeof(ChangeType), (string)change.Attribute("Type"));
                XElement item = change.Element("Item");
                changes.Add(new ItemChange(type, new ItemId((string)change.Attribute("Id"), (string)change.Attribute("ChangeKey")),
                    item == null ? null : Item.FromXml(this, item)));
            }
            return changes;
        }

        public FindItemsResults<Appointment> FindAppointments(FolderId parentFolderId, CalendarView calendarView)
        {
            XElement response = Call(Request("FindAppointments", new XAttribute("Folder", parentFolderId.Key),
                new XAttribute("Start", Format(calendarView.StartDate)), new XAttribute("End", Format(calendarView.EndDate)),
                new XAttribute("MaxItems", calendarView.MaxItemsReturned), BodyTypeOf(calendarView.PropertySet)));
            var results = new FindItemsResults<Appointment>((int)response.Attribute("TotalCount"));
            foreach (XElement item in response.Elements("Item")) results.Items.Add((Appointment)Item.FromXml(this, item));
            return results;
        }

        public FindItemsResults<Item> FindItems(FolderId parentFolderId, SearchFilter searchFilter, ItemView view)
        {
            // Only the page size of the view is sent, and its offset and property set are dropped,
            // while the EWS Managed API honours both. A null search filter, which the library
            // accepts as no restriction, fails in this stub at the AddTo call.
            XElement request = Request("FindItems", new XAttribute("Folder", parentFolderId.Key), new XAttribute("MaxItems", view.PageSize));
            searchFilter.AddTo(request);
            XElement response = Call(request);
            var results = new FindItemsResults<Item>((int)response.Attribute("TotalCount"));
            foreach (XElement item in response.Elements("Item")) results.Items.Add(Item.FromXml(this, item));
            return results;
        }

        /// <summary>
        /// This stub returns nothing, while the EWS Managed API returns a collection with one
        /// service response per item.
        /// </summary>
        public void LoadPropertiesForItems(IEnumerable<Item> items, PropertySet propertySet)
        {
            var byId = new Dictionary<string, List<Item>>();
            XElement request = Request("GetItems", BodyTypeOf(propertySet), new XAttribute("Conflicts", propertySet.Contains(AppointmentSchema.ConflictingMeetings)));
            foreach (Item item in items)
            {
                if (!byId.ContainsKey(item.Id.UniqueId))
                {
                    byId[item.Id.UniqueId] = new List<Item>();
                    request.Add(new XElement("Id", item.Id.UniqueId));
                }
                byId[item.Id.UniqueId].Add(item);
            }
            foreach (XElement loaded in Call(request).Elements("Item"))
            {
                foreach (Item item in byId[(string)loaded.Attribute("Id")]) item.Fill(loaded);
            }
        }

        #endregion

        #region Transport

        internal static XAttribute BodyTypeOf(PropertySet propertySet)
        {
            return new XAttribute("BodyType", propertySet != null && propertySet.RequestedBodyType == BodyType.Text ? "Text" : "Best");
        }

        internal static string Format(DateTime time)
        {
            return time.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "Z";
        }

        internal DateTime ToUtc(DateTime time)
        {
            if (time.Kind == DateTimeKind.Utc) return time;
            if (time.Kind == DateTimeKind.Local) return time.ToUniversalTime();
            return TimeZoneInfo.ConvertTimeToUtc(time, TimeZone);
        }

        internal static DateTime Parse(string time)
        {
            return DateTime.Parse(time, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        internal static XElement Request(string operation, params object[] content)
        {
            return new XElement("Request", new XAttribute("Operation", operation), content);
        }

        private static List<EmailAddress> ReadAddresses(XElement response)
        {
            var addresses = new List<EmailAddress>();
            foreach (XElement address in response.Elements("Address"))
            {
                addresses.Add(new EmailAddress((string)address.Attribute("Name"), (string)address.Attribute("Address")));
            }
            return addresses;
        }

        internal XElement Call(XElement request)
        {
            // Only the impersonated id is passed, and its id type is dropped. The requested server
            // version is never sent either, while the EWS Managed API puts both in the request's
            // header.
            if (ImpersonatedUserId != null) request.SetAttributeValue("Impersonate", ImpersonatedUserId.Id);
            // A null Url reaches WebRequest.Create and fails there, whereas the EWS Managed API
            // checks the Url first and throws a ServiceLocalException.
            var http = (HttpWebRequest)WebRequest.Create(Url);
            http.Method = "POST";
            http.ContentType = "text/xml; charset=utf-8";
            http.KeepAlive = false;
            http.UseDefaultCredentials = UseDefaultCredentials;
            var web = Credentials as WebCredentials;
            if (web != null) http.Credentials = web.Credentials;
            var certificates = Credentials as ClientCertificateCredentials;
            if (certificates != null)
            {
                // Each certificate writes the same header, so the request carries only the last
                // one's raw data. The EWS Managed API gives every certificate to the HTTP
                // request's client certificates.
                foreach (X509Certificate certificate in certificates.ClientCertificates)
                {
                    http.Headers[CertificateHeader] = Convert.ToBase64String(certificate.GetRawCertData());
                }
            }
            byte[] body = Encoding.UTF8.GetBytes(request.ToString(SaveOptions.DisableFormatting));
            http.ContentLength = body.Length;
            using (Stream stream = http.GetRequestStream()) stream.Write(body, 0, body.Length);

            XElement response;
            try
            {
                using (var httpResponse = (HttpWebResponse)http.GetResponse())
                {
                    response = XElement.Load(httpResponse.GetResponseStream());
                }
            }
            catch (WebException e)
            {
                var failed = e.Response as HttpWebResponse;
                if (failed == null || failed.StatusCode != HttpStatusCode.InternalServerError) throw;
                XElement error = XElement.Load(failed.GetResponseStream());
                throw new ServiceResponseException((ServiceError)Enum.Parse(typeof(ServiceError), (string)error.Attribute("Code")), (string)error.Attribute("Message"));
            }
            ServerInfo = new ExchangeServerInfo
            {
                MajorVersion = (int)response.Attribute("MajorVersion"),
                MinorVersion = (int)response.Attribute("MinorVersion"),
                MajorBuildNumber = (int)response.Attribute("MajorBuildNumber"),
                MinorBuildNumber = (int)response.Attribute("MinorBuildNumber"),
                VersionString = (string)response.Attribute("VersionString"),
            };
            return response;
        }

        #endregion
    }
}
