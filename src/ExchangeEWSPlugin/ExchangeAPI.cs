/*
 * Wraps an Exchange Web Services connection for reading and writing room calendars. A constructor
 * stores the endpoint and either user credentials or a client certificate. Login then proves the
 * connection by binding the Calendar, and every public call that checks the session refuses to run
 * until it has. SyncRoomAppointments turns the server's folder sync into a flat list of
 * AppointmentShallow records tagged Create, Update or Delete: the first sync lists every item and
 * expands recurring series into occurrences through FindOccurrences, while later syncs work from
 * the stored sync state. Mailbox access goes through _openUserCalendarFolder, which leaves its
 * impersonation setting on the shared service for the calls that follow, and the SSL settings live
 * in static fields shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using System.Security.Cryptography.X509Certificates;

using Microsoft.Exchange.WebServices.Data;
using HtmlAgilityPack;
using System.Net.Security;
using System.Net;

namespace ExchangeEWSPlugin {
    public partial class ExchangeAPI {
        /// <summary>
        /// Message thrown by _validateWebServiceSession when Login has not succeeded, or when
        /// Logout has been called since.
        /// </summary>
        const string SESSION_INVALID_ERROR_STRING = "Not logged in.";
		const string FAILED_TO_FIND_PRIME_APPOINTMENT = "Could not find the prime copy of this appointment in the organizer's mailbox.";
		/// <summary>
		/// Thrown by CancelAppointment when the bound appointment has no organizer, because the
		/// organizer's mailbox is where the organizer's own copy is searched for.
		/// </summary>
		const string ORGANIZER_IS_NULL = "The appointment's Organizer field is NULL";
		
		/// <summary>
		/// Connection settings kept for later calls. GetSchedulableRoomMailboxes reuses the URL and
		/// credentials for its own service, and _openUserCalendarFolder puts domain and user into
		/// its access-denied message. In certificate mode, domain, user and password stay null.
		/// </summary>
		private string _webServiceURL, _domain, _userID, _password;      
        /// <summary>
        /// Set only by the certificate constructor; GetSchedulableRoomMailboxes treats null as
        /// meaning that user or default credentials are in use.
        /// </summary>
        private X509Certificate2 _x509Certificate;

        /// <summary>
        /// Stored by the credential and certificate constructors, with 3 as the default through the
        /// four-argument constructor; the URL-only constructor leaves it at 0.
        /// </summary>
        private int _calendarViewSpanPeriod;

        /// <summary>
        /// The one service object that every call shares. Its ImpersonatedUserId is changed by
        /// Login, by _openUserCalendarFolder and by the methods that call it, so each call runs as
        /// whichever mailbox was opened last.
        /// </summary>
        private ExchangeService _exchangeWebService;

        /// <summary>
        /// Property sets that the sync and lookup methods read directly, so they must be assigned
        /// before those methods run; constructLitePropertySet and constructFullPropertySet build
        /// matching sets. liteProps keeps listing cheap, and fullProps is loaded afterwards in
        /// batches.
        /// </summary>
        public PropertySet liteProps, fullProps;
        /// <summary>
        /// Set by Login and cleared by Logout or by a failed Login; _validateWebServiceSession
        /// checks only this flag, not the live connection.
        /// </summary>
        private Boolean _authenticated;
        //SSL Validation Setup
        private static int _allowedSSLValidationErrors = 0;
        private bool _allowInvalidSSLCertificates = false;
        /// <summary>
        /// Static switch that makes ServerValidationCallback accept any certificate once the policy
        /// errors are not None; it is shared by all instances.
        /// </summary>
        private static bool _noSSLCertificateValidation = false;
        private enum AuthenticationMode {
            WindowsLogon,
            Certificate
        }
        /// <summary>
        /// Static, so the most recent credential or certificate constructor decides the mode for
        /// every instance; the URL-only constructor leaves it unchanged.
        /// </summary>
        private static AuthenticationMode _authenticationMode;

        /// <summary>
        /// Instance property over the static mask, so setting it on one object changes certificate
        /// validation for all objects.
        /// </summary>
        public int AllowedSSLValidatonErrors {
            get {
                return _allowedSSLValidationErrors;
            }
            set {
                _allowedSSLValidationErrors = value;
            }
        }
        /// <summary>
        /// Exposes the shared service together with its current impersonation setting;
        /// PopulatePropertiesForAppointments loads through this property.
        /// </summary>
        public ExchangeService ExchangeService { 
            get {
                return _exchangeWebService;
            }  
        }
        /// <summary>
        /// Reads and writes the static override flag, so the setter affects every instance.
        /// </summary>
        public bool NoSSLCertificationValidation {
            get {
                return _noSSLCertificateValidation;
            }
            set {
                _noSSLCertificateValidation = value;
            }
        }
        /// <summary>
        /// Method form of the NoSSLCertificationValidation setter, with the same process-wide
        /// effect.
        /// </summary>
        public void SetNoSSLCertificateValidation(bool flag) {
            this.NoSSLCertificationValidation = flag;
        }
        public void SetAllowedSSLValidationErrors(int value) {
            this.AllowedSSLValidatonErrors = value;
        }

        public bool AllowInvalidSSLCertificates {
            get {
                return _allowInvalidSSLCertificates;
            }
            set {
                _allowInvalidSSLCertificates = value;
            }
        }

        /// <summary>
        /// Error codes meaning that impersonation itself was refused; only these make
        /// _openUserCalendarFolder fall back to delegate access instead of rethrowing.
        /// </summary>
        private List<ServiceError> _impersonationErrors = new List<ServiceError>() {
            ServiceError.ErrorImpersonateUserDenied,
            ServiceError.ErrorImpersonationDenied,
            ServiceError.ErrorImpersonationFailed
        };

        /// <summary>
        /// Markers that sanitizeBody searches for, in this order; the text after the first marker
        /// found past the start of the body is kept. Each marker needs two Environment.NewLine
        /// sequences after it, so a body with other line endings does not match.
        /// </summary>
        private List<String> _downlevelTextDelimiters = new List<String>() {
            "+=+=+=+=+=+=+=+=+=+" + Environment.NewLine + Environment.NewLine,
            "*~*~*~*~*~*~*~*~*~*" + Environment.NewLine + Environment.NewLine
        };

        //Helper Files
        public enum Operation {
            /// <summary>
            /// Tag on each AppointmentShallow telling the receiver what to do with it. Create is
            /// the enum default, so a record built with the parameterless constructor starts as
            /// Create.
            /// </summary>
            Create, Update, Delete
        }
        /// <summary>
        /// Room entry returned by GetSchedulableRoomMailboxes: the room's display name and address,
        /// plus the name of the room list it was found in.
        /// </summary>
        public class MailboxShallow {
            public String MailboxName;
            public String MailboxEmailAddress;
            public String RoomList;
            public MailboxShallow() { }
            public MailboxShallow(String mailboxName, String mailboxEmailAddress, String mailboxList) {
                this.MailboxName = mailboxName;
                this.MailboxEmailAddress = mailboxEmailAddress;
                this.RoomList = mailboxList;
            }
        }

        /// <summary>
        /// Flat snapshot of one appointment, or of one occurrence of a series, filled by the sync
        /// methods. For recurring items, Subject, Details and the times describe the series, while
        /// the Occurrence fields describe the single instance. OccurrenceSubject and
        /// OccurrenceDetails are set only when the instance differs from its master.
        /// </summary>
        public class AppointmentShallow {
            public String Id, OccurrenceId;
            public String Subject, Details, OccurrenceSubject, OccurrenceDetails;
            public DateTime StartTime, EndTime, OccurrenceStartTime, OccurrenceEndTime;
            public DateTime CreationTime, LastModifiedTime;
            public String Requestor;
            public List<String> Attendees;
            public Boolean IsCancelled, IsAllDay, isRecurring;
            public ExchangeAPI.Operation Operation;
            public Boolean IsLastOccurrence;
            /// <summary>
            /// Set to -1 for single appointments in the initial sync; the sync methods otherwise
            /// leave it at 0.
            /// </summary>
            public int Index;
            /// <summary>
            /// ItemId of the master series; the initial sync sets it on occurrence records.
            /// </summary>
            public ItemId MasterId;
            public AppointmentType ApptType;
				
            public AppointmentShallow() { }

            /// <summary>
            /// Positional constructor that also resets the derived flags: no occurrence id, not
            /// recurring, not the last occurrence, and operation Create.
            /// </summary>
            public AppointmentShallow(String id,
                String subject, String details,
                DateTime startTime, DateTime endTime,
                DateTime creationTime, DateTime lastModifiedTime,
                DateTime occurrenceStartTime, DateTime occurrenceEndTime,
                String requestor,
                List<String> attendees, Boolean isCancelled, Boolean isAllDay,
                int index, ItemId masterId, AppointmentType apptType
                ) {
                this.Id = id;
                this.OccurrenceId = null;
                this.Subject = subject;
                this.Details = details;
                this.StartTime = startTime;
                this.EndTime = endTime;
                this.OccurrenceStartTime = occurrenceStartTime;
                this.OccurrenceEndTime = occurrenceEndTime;
                this.CreationTime = creationTime;
                this.LastModifiedTime = lastModifiedTime;
                this.Requestor = requestor;
                this.Attendees = attendees;
                this.IsCancelled = isCancelled;
                this.IsAllDay = isAllDay;
                this.isRecurring = false;
                this.Operation = ExchangeAPI.Operation.Create;
                this.IsLastOccurrence = false;
                this.Index = index;
                this.MasterId = masterId;
                this.ApptType = apptType;
            }

            /// <summary>
            /// Multi-line dump of the main fields for logging; occurrence times, occurrence
            /// subjects and occurrence details are not included.
            /// </summary>
            public override String ToString() {
                String s = "";
                String strFormat = "       Subject:  {0}\n" +
                    "       Details:  {1}\n" +
                    "    Start Time:  {2}\n" +
                    "      End Time:  {3}\n" +
                    "       Created:  {4}\n" +
                    "      Modified:  {5}\n" +
                    "     Organizer:  {6}\n" +
                    "     Attendees:  {7}\n" +
                    "     Cancelled:  {8}\n" +
                    "       All Day:  {9}\n" +
                    "     Operation:  {10}\n" +
                    "            Id:  {11}\n" +
                    " Occurrence Id:  {12}\n";
                // Joins attendees with "; " and no trailing separator, so [A, B, C] becomes "A; B;
                // C"; a null list gives an empty string.
                for (int i = 0; this.Attendees != null && i < this.Attendees.Count; i++) {
                    s += this.Attendees[i] + (i != this.Attendees.Count - 1 ? "; " : "");
                }
                return String.Format(strFormat,
                    this.Subject,
                    this.Details,
                    this.StartTime,
                    this.EndTime,
                    this.CreationTime,
                    this.LastModifiedTime,
                    this.Requestor,
                    s,
                    this.IsCancelled,
                    this.IsAllDay,
                    this.Operation,
                    this.Id,
                    this.OccurrenceId);
            }
        }

        #region Constructors
        /// <summary>
        /// URL-only constructor: null domain, user and password are passed on,
        /// _calendarViewSpanPeriod stays 0, and the static authentication mode is not set.
        /// </summary>
        public ExchangeAPI(String webServiceURL) {
            if (string.IsNullOrEmpty(webServiceURL)) {
                throw new Exception("The web service URL base cannot be empty.");
            }
            //Else
            this._webServiceURL = webServiceURL;
            this._constructorImpl(webServiceURL, null, null, null);
        }
        /// <summary>
        /// Credential constructor that uses a default span period of 3.
        /// </summary>
        public ExchangeAPI(String webServiceURL, String domain, String userID, String password)
            : this(webServiceURL, domain, userID, password, 3) {

        }

        /// <summary>
        /// Domain and user must be non-empty; the password is not checked and is passed on as
        /// given. Any failure during setup clears the service reference before the exception is
        /// rethrown.
        /// </summary>
        public ExchangeAPI(String webServiceURL, String domain, String userID, String password, int calendarViewSpanPeriod) {
            if (string.IsNullOrEmpty(webServiceURL)) {
                throw new Exception("The web service URL base cannot be empty.");
            }
            //Else
            if (string.IsNullOrEmpty(domain)) {
                throw new Exception("Domain cannot be empty.");
            }
            if (String.IsNullOrEmpty(userID)) {
                throw new Exception("User ID cannot be empty.");
            }
			
            try {
                this._webServiceURL = webServiceURL;
                this._domain = domain;
                this._userID = userID;
                this._password = password;
                // Static field, so this switches the mode for every instance.
                _authenticationMode = AuthenticationMode.WindowsLogon;

                this._calendarViewSpanPeriod = calendarViewSpanPeriod;

                _constructorImpl(this._webServiceURL, this._domain, this._userID, this._password);
            }
            catch (Exception e) {
                _exchangeWebService = null;
                throw e;
            }
        }

        /// <summary>
        /// Certificate constructor. allowedInvalidCertFlags is written to the static mask that
        /// ServerValidationCallback consults, so it changes validation for all instances, not only
        /// this one. A setup failure clears the service reference before rethrowing.
        /// </summary>
        public ExchangeAPI(String webServiceURL,
            X509Certificate2 x509Certificate,
            int allowedInvalidCertFlags,
            int calendarViewSpanPeriod
            ) {
            if (string.IsNullOrEmpty(webServiceURL)) {
                throw new Exception("The web service URL base cannot be empty.");
            }
            if (x509Certificate == null) {
                throw new Exception("Certificate cannot be null.");
            }

            try {
                this._webServiceURL = webServiceURL;
                this._x509Certificate = x509Certificate;
                _authenticationMode = AuthenticationMode.Certificate;
                this.AllowedSSLValidatonErrors = allowedInvalidCertFlags;
                this._calendarViewSpanPeriod = calendarViewSpanPeriod;
                _constructorImplCertificate(webServiceURL, x509Certificate);
            }
            catch (Exception e) {
                _exchangeWebService = null;
                throw e;
            }
        }
        //////////////////////////PRIVATE//////////////////////////////
        private PropertySet constructLitePropertySet() {
            // Minimal fields for listing and sync: enough to tell masters, occurrences and singles
            // apart and to place them in time, without bodies, attendees or recurrence data.
            return new PropertySet(ItemSchema.Id,
                            ItemSchema.ItemClass,
                            AppointmentSchema.AppointmentType,
                            ItemSchema.Subject,
                            ItemSchema.DateTimeCreated,
                            ItemSchema.LastModifiedTime,
                            AppointmentSchema.Start,
                            AppointmentSchema.End,
                            AppointmentSchema.IsAllDayEvent,
                            AppointmentSchema.IsCancelled);
        }

        /// <summary>
        /// Everything that populateShallowAppointment and the series processing read: the body, the
        /// organizer, both attendee lists, the recurrence pattern with first, last, modified and
        /// deleted occurrences, and the time zones.
        /// </summary>
        private PropertySet constructFullPropertySet() {
            PropertySet propertySet = new PropertySet(ItemSchema.Id,
                            ItemSchema.ItemClass,
                            AppointmentSchema.AppointmentType,
                            ItemSchema.Subject,
                            ItemSchema.Body,
                            ItemSchema.DateTimeCreated,
                            ItemSchema.LastModifiedTime,
                            AppointmentSchema.Start,
                            AppointmentSchema.End,
                            AppointmentSchema.Organizer,
                            AppointmentSchema.Location,
                            AppointmentSchema.IsMeeting,
                            AppointmentSchema.IsCancelled,
                            AppointmentSchema.IsAllDayEvent,
                            AppointmentSchema.OptionalAttendees,
                            AppointmentSchema.RequiredAttendees,
                            AppointmentSchema.Recurrence,
                            AppointmentSchema.FirstOccurrence,
                            AppointmentSchema.LastOccurrence,
                            AppointmentSchema.ModifiedOccurrences,
                            AppointmentSchema.DeletedOccurrences,
                            AppointmentSchema.StartTimeZone,
                            AppointmentSchema.EndTimeZone,
                            AppointmentSchema.TimeZone
                        );
            // Asks the server for the body as plain text rather than HTML.
            propertySet.RequestedBodyType = BodyType.Text;
            return propertySet;
        }

        /// <summary>
        /// Replaces any user credentials with a collection holding the single client certificate,
        /// and turns off default credentials.
        /// </summary>
        private void _setCredentialsCertificate(ref ExchangeService exchangeService, X509Certificate2 x509Certificate) {
            exchangeService.Credentials = new ClientCertificateCredentials(new X509CertificateCollection { x509Certificate });
            exchangeService.UseDefaultCredentials = false;
        }

        /// <summary>
        /// When domain, user and password are all null, the process's default credentials are used.
        /// Any other mix builds credentials with the login name userID@domain and the given
        /// password, so a null password alongside a user and domain still takes the second branch.
        /// </summary>
        private void _setCredentials(ref ExchangeService exchangeService, string domain, string userID, string password) {
            if (domain == null && userID == null && password == null) {
                exchangeService.UseDefaultCredentials = true;
            } else {
				                exchangeService.Credentials = new WebCredentials(string.Format("{0}@{1}",userID,domain), password);
				exchangeService.UseDefaultCredentials = false;
            }
        }

        #endregion //Constructors

        #region SSL Handling
        /// <summary>
        /// Certificate check in the shape of RemoteCertificateValidationCallback. The order
        /// matters: missing inputs fail, a clean result passes, the static override passes
        /// everything else, and a host-name mismatch fails. Only after these checks are the chain
        /// errors compared with the static mask.
        /// </summary>
        private static bool ServerValidationCallback(
        Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
            //initialize the return value
            bool isValidCertificate = true;

            //Check the certificate chain for sanity
            if (sender == null || certificate == null || chain == null) {
                return false;
            }

            //perform a quick evaluation as to what was captured in the policy errors
            if (sslPolicyErrors == SslPolicyErrors.None) {
                return true;
            }

            //Override SSL Validation completely
            if (_noSSLCertificateValidation) {
                return true;
            }

            //the allowed chain errors never cover a certificate issued for a different host
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0) {
                return false;
            }

            //iterate through the certificate chain as there may be errors at the root cert, intermediate CAs, or the leaf certs
            var chainEnumerator = chain.ChainElements.GetEnumerator();
            while (chainEnumerator.MoveNext()) {
                var curr = chainEnumerator.Current;
                if (chain.ChainStatus.Length > 0) {
                    foreach (X509ChainStatus chainStatus in chain.ChainStatus) {
                        if ((_allowedSSLValidationErrors & (int)chainStatus.Status) != 0) {
                            continue; //this particular error was overridden so continue
                        }
                        //otherwise, the certificate was not valid so flag as invalid
                        isValidCertificate = false;
                    }
                }
            }

            //Else
            return isValidCertificate;
        }
        #endregion

        #region Pure RMS API
        /// <summary>
        /// Proves the connection by binding the Calendar with impersonation cleared, so the bind
        /// runs as the connecting account itself. Success sets _authenticated; any failure clears
        /// it and rethrows.
        /// </summary>
        public void Login() {
            try {
                _exchangeWebService.ImpersonatedUserId = null;
                // Process-wide setting: service points created after this call drop idle
                // connections after 100 milliseconds, for all HTTP use in the process.
                System.Net.ServicePointManager.MaxServicePointIdleTime = 100;
                Folder.Bind(_exchangeWebService, WellKnownFolderName.Calendar);
                _authenticated = true;
            }
            catch (Exception e) {
                _authenticated = false;
                throw e;
            }
        }

        /// <summary>
        /// Only clears the flag; the service and its credentials stay in place, so Login can be
        /// called again.
        /// </summary>
        public void Logout() {
            _authenticated = false;            
        }

        public List<MailboxShallow> GetSchedulableRoomMailboxes() {
            _validateWebServiceSession();

            try {
                List<MailboxShallow> returnList = new List<MailboxShallow>();

                String serverVersion = GetExchangeServerVersion();
                // Example: a version string beginning "14." gives parts[0] = "14", which passes
                // the check below.
                String[] parts = serverVersion.Split('.');
                if ((Convert.ToInt32(parts[0]) >= 14)) {
                    // A separate service at the Exchange2010 schema handles the room-list calls,
                    // so the shared service's ImpersonatedUserId is left as it was. It copies the
                    // URL and uses user or default credentials when no certificate is held, and
                    // the certificate otherwise.
                    ExchangeService exwsTemp = new ExchangeService(ExchangeVersion.Exchange2010);
                    exwsTemp.Url = _exchangeWebService.Url;
                    if (_x509Certificate == null) {
                        _setCredentials(ref exwsTemp,_domain,_userID,_password);
                    }
                    else {
                        _setCredentialsCertificate(ref exwsTemp, _x509Certificate);
                    }
                    exwsTemp.ImpersonatedUserId = null;
                    Microsoft.Exchange.WebServices.Data.Folder.Bind(exwsTemp, WellKnownFolderName.Calendar);
                    EmailAddressCollection roomLists = exwsTemp.GetRoomLists();
                    // A room that belongs to several lists appears once per list, each time with
                    // that list's name.
                    foreach (EmailAddress emailAddr in roomLists) {
                        Collection<EmailAddress> listRooms = exwsTemp.GetRooms(emailAddr);
                        foreach (EmailAddress roomMailbox in listRooms) {
                            returnList.Add(new MailboxShallow(roomMailbox.Name, roomMailbox.Address, emailAddr.Name));
                        }
                    }
                }
                return returnList;
            }
            catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// For deletions, the item in the change is returned as it is; for creates and updates, the
        /// appointment is bound again with fullProps, because the sync change carries only
        /// liteProps. This costs one server call per change.
        /// </summary>
        private Appointment getAppointment(ItemChange ic) {
            Appointment a = (Appointment)ic.Item;
            if (ic.ChangeType != ChangeType.Delete) {
                a = getAppointment(ic.ItemId, this.fullProps);
            }
            return a;
        }

        private Appointment getAppointment(ItemId itemId, PropertySet props) {
            return Appointment.Bind(this._exchangeWebService, itemId, props);
        }

        /// <summary>
        /// Copies one appointment into a new AppointmentShallow, reading each property in its own
        /// try block so that every failing field is recorded. If any field failed, a generic
        /// exception is thrown and the collected details are dropped; the sync loops log it and
        /// skip the item. Id and OccurrenceId start equal, as do StartTime and OccurrenceStartTime,
        /// and series code overwrites them. A null appointment fails every field and so ends in
        /// that exception too.
        /// </summary>
        private AppointmentShallow populateShallowAppointment(Appointment a) {
            AppointmentShallow s = new AppointmentShallow();
            String strBody = "";
			Dictionary<string,Exception> dictExceptions = new Dictionary<string,Exception>();
			
            try {
                strBody = sanitizeBody(a.Body);
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment body. Error description : ",e);
            }

            var optCount = 0;
			try {
				optCount = a.OptionalAttendees.Count;
			}
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment optional attendees count. Error description : ",e);
            }
			
            // The capacity is only a hint. Required attendees are added first, then optional ones,
            // by display name rather than by address.
            List<String> attendeeEmails = new List<String>(optCount);
            try {
                foreach (Attendee reqAtt in a.RequiredAttendees) {
                    attendeeEmails.Add(reqAtt.Name);
                }
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment required attendees collection. Error description : ",e);
            }
			
            try {
                foreach (Attendee optAtt in a.OptionalAttendees) {
                    attendeeEmails.Add(optAtt.Name);
                }
            }
            catch (Exception e) {
                dictExceptions.Add("Error in retrieving the appointment optional attendees collection. Error description : ",e);
            }
			
            try {
                s.Id = a.Id.UniqueId;
                s.OccurrenceId = a.Id.UniqueId;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment Id.UniqueId property. Error description : ",e);
            }
			
            try {
                s.Subject = a.Subject;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment subject. Error description : ",e);
            }
			
            try {
                s.Details = strBody;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment details. Error description : ",e);
            }
			
            try {
                s.StartTime = a.Start;
                s.OccurrenceStartTime = a.Start;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment start time. Error description : ",e);
            }
			
            try {
                s.EndTime = a.End;
                s.OccurrenceEndTime = a.End;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment end time. Error description : ",e);
            }
			
            try {
                s.CreationTime = a.DateTimeCreated;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment date time created. Error description : ",e);
            }
			
            try {
                s.LastModifiedTime = a.LastModifiedTime;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment last modified time. Error description : ",e);
            }
			
            try {
                // A missing organizer gives an empty Requestor rather than an error.
                s.Requestor = a.Organizer != null ? a.Organizer.Name : "";
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment organizer. Error description : ",e);
            }
            s.Attendees = attendeeEmails;

            try {
                s.IsCancelled = a.IsCancelled;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment IsCancelled property. Error description : ",e);
            }
			
            s.isRecurring = false;
            try {
                s.IsAllDay = a.IsAllDayEvent;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment IsAllDayEvent property. Error description : ",e);
            }
			
            try {
                s.ApptType = a.AppointmentType;
            }
            catch (Exception e) {
				dictExceptions.Add("Error in retrieving the appointment type property. Error description : ",e);
            }
			
            s.IsLastOccurrence = false;
			
			// One failed property rejects the whole record.
			if(0 < dictExceptions.Count) {
				throw new Exception("Error retrieving appointment's properties !");
			}
			
            return s;
        }

        /// <summary>
        /// Extracts readable text from a body. HTML is parsed and reduced to the trimmed inner text
        /// of /html/body, with literal "&amp;nbsp;" removed; a document without that node yields
        /// "". Plain text passes through unchanged, and a null body or null text gives "".
        /// </summary>
        private string sanitizeBody(MessageBody body) {
            String strBody = ""; //The processed body - extracts original text from out-of-the-box email notifications and errors
            if ((body != null) && (body.Text != null)) {
                String strBodyFromServer = "";
                if (body.BodyType == BodyType.HTML) {
                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(body.Text);
                    HtmlNode root = doc.DocumentNode.SelectSingleNode("/html/body");
                    if (root != null) {
                        strBodyFromServer = root.InnerText.Trim();
                        strBodyFromServer = strBodyFromServer.Replace("&nbsp;", "").Trim();
                    }
                }
                else {
                    strBodyFromServer = body.Text;
                }
                strBody = strBodyFromServer;
                //Consume all variations
                try {
                    // The first delimiter found after position 0 wins, and everything up to its
                    // end is cut. Example: a body of "Notice", then a delimiter, then "  Agenda "
                    // becomes "Agenda". A delimiter at position 0 does not count as a match, and
                    // only the text after a cut is trimmed.
                    foreach (String str in _downlevelTextDelimiters) {
                        int indexOf = strBodyFromServer.IndexOf(str);
                        if (indexOf > 0) {
                            strBody = strBodyFromServer.Substring(indexOf + str.Length).Trim();
                            break;
                        }
                    }
                }
                catch (Exception e) {
                    Console.WriteLine(e.Message);
                    Console.WriteLine(e.StackTrace);
                }
            }
            return strBody;
        }
        /// <summary>
        /// Lists calendar items between start and latestEnd through CalendarView queries, which
        /// return recurring series expanded into their instances and cap each answer at 1000 items.
        /// Windows are sized so that a query that hits the cap is narrowed and asked again. Spans
        /// under six months go month by month. Longer spans go in six-month blocks, which are split
        /// into quarters and then months whenever a block comes back full.
        /// </summary>
        public List<Appointment> FindOccurrences(CalendarFolder cf, DateTime start, DateTime latestEnd, DateTime twoYears) {
            // Rounds latestEnd up to the start of the next day, so 14:30 on one day becomes 00:00
            // on the next; milliseconds are left as they were.
            latestEnd = latestEnd.AddDays(1);
            latestEnd = latestEnd.AddHours(-latestEnd.Hour);
            latestEnd = latestEnd.AddMinutes(-latestEnd.Minute);
            latestEnd = latestEnd.AddSeconds(-latestEnd.Second);

            List<Appointment> masterApptsFilter = new List<Appointment>();
            List<Appointment> masterAppts = new List<Appointment>();

            // Example: with start at midnight and latestEnd fourteen months later, two full
            // six-month blocks are queried, then the remaining two months go month by month and
            // the loop stops.
            if (latestEnd < start.AddMonths(6)) {
                masterAppts.AddRange(getAppointmentsBySpanPeriod(cf, start, latestEnd, true, 1));
            }
            else {
                while (start < latestEnd) {
                    //latestEnd is < start + 6
                    if (latestEnd < start.AddMonths(6)) {
                        masterApptsFilter = getAppointmentsBySpanPeriod(cf, start, latestEnd, true, 1);
                        masterAppts.AddRange(masterApptsFilter);
                        break;
                    }
                    else {
                        //Determine if there are more than 1000 items in the next 6 months
                        masterApptsFilter = getAppointmentsBySpanPeriod(cf, start, start.AddMonths(6), false, 0);
                        // A full answer of 1000 items, the view limit, may be cut short. The block
                        // is then queried again as two three-month quarters, and any quarter that
                        // is still full is fetched month by month.
                        if (999 < masterApptsFilter.Count) {
                            for (int quarter = 0; quarter <= 1; quarter++) {
                                masterApptsFilter = getAppointmentsBySpanPeriod(cf, start.AddMonths(quarter * 3), start.AddMonths((quarter + 1) * 3), false, 0);
                                if (999 < masterApptsFilter.Count) {
                                    masterApptsFilter = getAppointmentsBySpanPeriod(cf, start.AddMonths(quarter * 3), start.AddMonths((quarter + 1) * 3), true, 1);
                                    masterAppts.AddRange(masterApptsFilter);
                                }
                                else if (masterApptsFilter.Count < 1000) {
                                    masterAppts.AddRange(masterApptsFilter);
                                }
                            }
                        }
                        else if (masterApptsFilter.Count < 1000) {
                            masterAppts.AddRange(masterApptsFilter);
                        }
                    }
                    start = start.AddMonths(6);
                }
            }
            return masterAppts;
        }

        /// <summary>
        /// With isMonthIncrement true, walks from start in steps of monthIncrement months and clips
        /// the last view at latestEnd; a month that comes back full is fetched again in two
        /// narrower views. With isMonthIncrement false, one view covers the whole range and is
        /// returned as it is, up to 1000 items.
        /// </summary>
        private List<Appointment> getAppointmentsBySpanPeriod(CalendarFolder cf, DateTime start, DateTime latestEnd, Boolean isMonthIncrement, int monthIncrement) {
            List<Appointment> allFetchedAppts = new List<Appointment>();
            CalendarView cv = null;
            FindItemsResults<Appointment> results = null;
            if (isMonthIncrement) {
                while (start < latestEnd) {
                    if (latestEnd < start.AddMonths(monthIncrement)) {
                        cv = new CalendarView(start, latestEnd, 1000);
                    }
                    else {
                        cv = new CalendarView(start, start.AddMonths(monthIncrement), 1000);
                    }
                    cv.PropertySet = liteProps;
                    results = _exchangeWebService.FindAppointments(cf.Id, cv);

                    // A count of 1000 means the view was filled, so two views replace the full
                    // answer: the first 16 days, then day 16 up to one month after start. Both end
                    // at one month after start, whatever monthIncrement and latestEnd are.
                    if (999 < results.Items.Count) {
                        cv = new CalendarView(start, start.AddDays(16), 1000);
                        results = _exchangeWebService.FindAppointments(cf.Id, cv);
                        allFetchedAppts.AddRange(results);

                        cv = new CalendarView(start.AddDays(16), start.AddMonths(1), 1000);
                        results = _exchangeWebService.FindAppointments(cf.Id, cv);
                        allFetchedAppts.AddRange(results);

                    }
                    else if (results.Items.Count < 1000) {
                        allFetchedAppts.AddRange(results);
                    }
                    start = start.AddMonths(monthIncrement);
                }
            }
            else {
                if (!isMonthIncrement) {
                    cv = new CalendarView(start, latestEnd, 1000);
                    cv.PropertySet = liteProps;
                    allFetchedAppts.AddRange(_exchangeWebService.FindAppointments(cf.Id, cv));
                }
            }
            return allFetchedAppts;
        }

        /// <summary>
        /// Builds the record for one occurrence of a series: the master's fields first, then the
        /// occurrence's own id and times. StartTime and EndTime are widened to cover the whole
        /// series, ending at latestEnd when the series has no end. A failure to read the master is
        /// wrapped and thrown rather than skipped, so in performSubsequentAppointmentSync it stops
        /// the whole sync.
        /// </summary>
        private AppointmentShallow ProcessOccurrenceInSeries(DateTime latestEnd, Appointment recurringMaster, Appointment appointment, int index, int totalCount) {
            AppointmentShallow apptShallow = null;
            try {
                apptShallow = populateShallowAppointment(recurringMaster);
            }
            catch (Exception e) {
                throw new Exception("ERROR : ", e);
            }
            apptShallow.OccurrenceId = appointment.Id.UniqueId;
            apptShallow.StartTime = recurringMaster.FirstOccurrence.Start; // So we always get ALL occurrences - RMS filtering will get rid of them
            if (recurringMaster.Recurrence.HasEnd) {
                apptShallow.EndTime = recurringMaster.LastOccurrence.End; // So we always get ALL occurrences - RMS filtering will get rid of them
            }
            else {
                apptShallow.EndTime = latestEnd; // So we always get ALL occurrences - RMS filtering will get rid of them
            }

            apptShallow.OccurrenceStartTime = appointment.Start;
            apptShallow.OccurrenceEndTime = appointment.End;
            apptShallow.isRecurring = true; // Just clarifying
            // Only a non-null subject or body that differs from the master's is copied into the
            // Occurrence fields, so those fields are set only for edited instances.
            if (appointment.Subject != null && !appointment.Subject.Equals(recurringMaster.Subject)) {
                // Means one was CREATED from scratch (overridden subject or body), and therefore needs its ID sent
                apptShallow.OccurrenceSubject = appointment.Subject;
            }
            if (appointment.Body != null && appointment.Body.Text != null && !appointment.Body.Text.Equals(recurringMaster.Body.Text)) {
                apptShallow.OccurrenceDetails = sanitizeBody(appointment.Body);
            }
            // For a series without an end, the last occurrence found is treated as the last occurrence
            if ((recurringMaster.Recurrence.HasEnd && recurringMaster.LastOccurrence.ItemId.UniqueId == appointment.Id.UniqueId) ||
                (!recurringMaster.Recurrence.HasEnd && index == totalCount)) {
                // Example: in a series with an end, the instance whose id matches LastOccurrence
                // is flagged; in an endless series where three instances were found, index 3 of 3
                // is flagged.
                apptShallow.IsLastOccurrence = true;
            }
            else {
                apptShallow.IsLastOccurrence = false;
            }
            apptShallow.Operation = ExchangeAPI.Operation.Create; // Initially set to create - updates follow this path as well after attaching - put in edge case handling
            return apptShallow;
        }

        /// <summary>
        /// First sync of a mailbox calendar, run only when syncState is empty. It pages through the
        /// folder with SyncFolderItems, 512 changes at a time, and splits the reported creations
        /// into recurring masters and single appointments. Singles are filtered by the optional
        /// date range and reported directly; masters are expanded into one record per occurrence
        /// that FindOccurrences finds. Returns the newest sync state to store; if no batch reports
        /// any change, the incoming empty state comes back and the next call runs a first sync
        /// again.
        /// </summary>
        private String performInitialAppointmentSync(
             String mailboxEmailAddress,
             String syncState,
             DateTime startDate, DateTime endDate,
             List<AppointmentShallow> results) {

            List<Item> initAppts = new List<Item>();
            List<Appointment> initMasterAppts = new List<Appointment>();
            List<string> initMasterApptsIDs = new List<string>();
            Dictionary<string, Appointment> masterIdToAppt = new Dictionary<string, Appointment>();
            Dictionary<string, List<Appointment>> masterIdToOcc = new Dictionary<string, List<Appointment>>() { };

            // early and latestEnd start at today and only move outward until a caller-given range
            // replaces them. twoYears is local today plus two years and a day, converted to UTC,
            // and bounds series that have no end.
            DateTime early = DateTime.Today;
            DateTime latestEnd = DateTime.Today;
            TimeZone tz = TimeZone.CurrentTimeZone;
            DateTime twoYears = tz.ToUniversalTime(DateTime.Today.AddYears(2).AddDays(1));

            if (syncState == null || syncState == string.Empty) {
                try {
                    CalendarFolder cf = _openUserCalendarFolder(mailboxEmailAddress);

                    ChangeCollection<ItemChange> changeCollection = null;
                    do {
                        try {
                            // The initial batches report every existing item as a Create change,
                            // with only liteProps loaded.
                            changeCollection = _exchangeWebService.SyncFolderItems(cf.Id, liteProps, null, 512, SyncFolderItemsScope.NormalItems, syncState);
                        }
                        catch (Exception e) {
                            throw new Exception("Exception synchronizing Calendar folder items for mailbox : " + mailboxEmailAddress + " ... Exception message : " + e.Message, e);
                        }
                        if (null != changeCollection && changeCollection.Count > 0) {
                            // The state is taken only from batches that are not empty.
                            syncState = changeCollection.SyncState;

                            foreach (ItemChange ic in changeCollection) {
                                if (ic.ChangeType == ChangeType.Create) {
                                    if (((Appointment)ic.Item).AppointmentType == AppointmentType.RecurringMaster) {
                                        initMasterAppts.Add((Appointment)ic.Item);
                                        // Masters and their occurrence lists are keyed by
                                        // ChangeKey; a repeated key makes Add throw, which fails
                                        // the whole sync.
                                        masterIdToOcc.Add(ic.Item.Id.ChangeKey, new List<Appointment>());
                                        initMasterApptsIDs.Add(ic.Item.Id.ChangeKey);
                                    }
                                    else if (((Appointment)ic.Item).AppointmentType == AppointmentType.Single) {
                                        // Both dates at DateTime.MinValue mean no range was given,
                                        // so every single is kept.
                                        if (startDate == DateTime.MinValue && endDate == DateTime.MinValue) {
                                            initAppts.Add(ic.Item);
                                        }
                                        else if (((Appointment)ic.Item).Start >= startDate.ToUniversalTime().AddHours(-startDate.Hour).AddMinutes(-startDate.Minute).AddSeconds(-startDate.Second)) {
                                            // The lower bound is startDate converted to UTC and
                                            // then moved back by startDate's own hour, minute and
                                            // second; the upper bound is endDate in UTC plus one
                                            // day. Example: an endDate at 00:00 admits singles
                                            // that end up to 24 hours later.
                                            if (((Appointment)ic.Item).End <= endDate.ToUniversalTime().AddDays(1)) {
                                                initAppts.Add(ic.Item);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    while (changeCollection.MoreChangesAvailable);

                    if (initAppts.Count > 0) {
                        // Loads fullProps for the singles in batches of 100 before they are read.
                        this.PopulatePropertiesForItems(initAppts, fullProps);
                        foreach (Item item in initAppts) {
                            Appointment a = (Appointment)item;
                            AppointmentShallow shallow = null;

                            try {
                                shallow = this.populateShallowAppointment(a);
                                // -1 marks a single, non-recurring record.
                                shallow.Index = -1;
                                if (a.Start < early) {
                                    early = a.Start;
                                }
                            }
                            catch (Exception e) {
                                // A single whose properties could not be read is logged to the
                                // console and left out.
                                Console.WriteLine(e.Message);
                                Console.WriteLine(e.StackTrace);
                                continue;
                            }

                            shallow.Operation = ExchangeAPI.Operation.Create;
                            results.Add(shallow);
                        }
                    }
					
                    // Masters need fullProps for their recurrence, first-occurrence and
                    // last-occurrence data; the batch sizes depend on the server version.
                    this.PopulatePropertiesForAppointments(initMasterAppts, fullProps);
                    foreach (Appointment a in initMasterAppts) {
                        masterIdToAppt.Add(a.Id.ChangeKey, a);
                        if (a.Start < early) {
                            early = a.Start;
                        }
                        // latestEnd becomes the latest end among series that have an end, or at
                        // least twoYears if any series is endless.
                        if (a.Recurrence.HasEnd) {
                            if (latestEnd < a.LastOccurrence.End) {
                                latestEnd = a.LastOccurrence.End;
                            }
                        }
                        else if (!a.Recurrence.HasEnd) {
                            if (latestEnd < twoYears) {
                                latestEnd = twoYears;
                            }
                        }
                    }

                    // A range given by the caller replaces the computed window: early becomes the
                    // start of startDate's day, and latestEnd becomes endDate.
                    if (DateTime.Compare(startDate, DateTime.MinValue) != 0 && DateTime.Compare(endDate, DateTime.MinValue) != 0) {
                        early = startDate.AddHours(-startDate.Hour).AddMinutes(-startDate.Minute).AddSeconds(-startDate.Second);
                        latestEnd = endDate;
                    }

                    // One search covers all masters at once; its results are matched back to
                    // masters by ChangeKey, and items that match no master are ignored.
                    List<Appointment> occurrences = FindOccurrences(cf, early, latestEnd, twoYears);

                    PopulatePropertiesForAppointments(occurrences, fullProps);

                    foreach (Appointment a in occurrences) {
                        if (initMasterApptsIDs.Contains(a.Id.ChangeKey)) {
                            Appointment recurringMaster = masterIdToAppt[a.Id.ChangeKey];
                            List<Appointment> value = new List<Appointment>();
                            masterIdToOcc.TryGetValue(a.Id.ChangeKey, out value);
                            value.Add(a);
                            masterIdToOcc[a.Id.ChangeKey] = value;
                        }
                    }

                    // One record per found occurrence, built from the master's fields plus the
                    // occurrence's id and times, in the order FindOccurrences returned them. i
                    // counts from 1 so that the endless-series check can flag the last occurrence
                    // found.
                    foreach (Appointment recurringMaster in initMasterAppts) {
                        string masterId = recurringMaster.Id.ChangeKey;
                        List<Appointment> occurrenceInstances = masterIdToOcc[masterId];
                        int i = 0;
                        int totalCount = occurrenceInstances.Count;
                        foreach (Appointment appointment in occurrenceInstances) {
                            i++;
                            AppointmentShallow shallowAppt = null;

                            try {
                                // MasterId is set here, unlike in
                                // performSubsequentAppointmentSync, so records from the initial
                                // sync carry their series id.
                                shallowAppt = this.populateShallowAppointment(recurringMaster);
                                shallowAppt.MasterId = recurringMaster.Id;
                            }
                            catch (Exception e) {
                                Console.WriteLine(e.Message);
                                Console.WriteLine(e.StackTrace);
                                continue;
                            }

                            shallowAppt.OccurrenceId = appointment.Id.UniqueId;
                            shallowAppt.StartTime = recurringMaster.FirstOccurrence.Start; // So we always get ALL occurrences - RMS filtering will get rid of them
                            if (recurringMaster.Recurrence.HasEnd) {
                                shallowAppt.EndTime = recurringMaster.LastOccurrence.End; // So we always get ALL occurrences - RMS filtering will get rid of them
                            }
                            else {
                                shallowAppt.EndTime = latestEnd; // So we always get ALL occurrences - RMS filtering will get rid of them
                            }
                            shallowAppt.OccurrenceStartTime = appointment.Start;
                            shallowAppt.OccurrenceEndTime = appointment.End;
                            shallowAppt.isRecurring = true; // Just clarifying

                            // Same last-occurrence rule as ProcessOccurrenceInSeries: the id must
                            // match LastOccurrence for a series with an end, and the record must
                            // be last in the list otherwise.
                            if (recurringMaster.Recurrence.HasEnd && recurringMaster.LastOccurrence.ItemId.UniqueId == appointment.Id.UniqueId || !recurringMaster.Recurrence.HasEnd && i == totalCount) {
                                shallowAppt.IsLastOccurrence = true;
                            }
                            else {
                                shallowAppt.IsLastOccurrence = false;
                            }

                            shallowAppt.Operation = ExchangeAPI.Operation.Create; // Initially set to create - updates follow this path as well after attaching - put in edge case handling
                            results.Add(shallowAppt);
                        }
                    }
                }
                catch (Exception e) {
                    throw e;
                }
            }
            return syncState; //return syncState in case of bad syncState;
        }

        /// <summary>
        /// Incremental sync from a stored state. All pending changes are collected first. Deletions
        /// are reported at once by id. Creates and updates are bound again with fullProps, sorted
        /// into singles and masters, and matched against one FindOccurrences search from 30 days
        /// ago to the latest end seen. An updated single is sent as a Delete followed by an Update.
        /// An updated master is sent as deletions of removed occurrences and updates of edited
        /// ones; on servers reporting version 14 or 15, a Delete of the whole series and every
        /// occurrence again follow.
        /// </summary>
        private String performSubsequentAppointmentSync(
             String mailboxEmailAddress,
             String syncState,
             List<AppointmentShallow> results) {
            // Changes that end more than 30 days before today are not reported, and early is also
            // where the occurrence search begins.
            DateTime early = DateTime.Today.AddDays(-30);
            TimeZone tz = TimeZone.CurrentTimeZone;
            DateTime latestEnd = DateTime.Today;
            DateTime twoYears = tz.ToUniversalTime(DateTime.Today.AddYears(2).AddDays(1));

            if (syncState != null && syncState != string.Empty) {
                //Create List of items
                try {
                    CalendarFolder cf = _openUserCalendarFolder(mailboxEmailAddress);
                    List<ItemChange> itemChanges = new List<ItemChange>();

                    //Perform sync
                    ChangeCollection<ItemChange> changeCollection = null;
                    do {
                        // Unlike in the first sync, the state is taken from every batch, including
                        // empty ones, and errors are not wrapped.
                        changeCollection = _exchangeWebService.SyncFolderItems(cf.Id, liteProps, null, 512, SyncFolderItemsScope.NormalItems, syncState);
                        syncState = changeCollection.SyncState;
                        itemChanges.AddRange(changeCollection);
                    }
                    while (changeCollection.MoreChangesAvailable);

                    if (itemChanges.Count > 0) {

                        //Separate them into 3 groups and delete is done
                        List<ItemChange> itemChangesDelete = new List<ItemChange>();
                        List<ItemChange> itemsToGetCreate = new List<ItemChange>();
                        List<ItemChange> itemsToGetUpdate = new List<ItemChange>();

                        foreach (ItemChange ic in itemChanges) {
                            if (ic.ChangeType == ChangeType.Delete) {
                                itemChangesDelete.Add(ic);
                            }
                            else if (ic.ChangeType == ChangeType.Create) {
                                itemsToGetCreate.Add(ic);
                            }
                            else if (ic.ChangeType == ChangeType.Update) {
                                itemsToGetUpdate.Add(ic);
                            }
                        }

                        //Create a set of updated and created item change keys
                        List<string> itemIdUpdateList = new List<string>();
                        foreach (ItemChange ic in itemsToGetUpdate) {
                            itemIdUpdateList.Add(ic.ItemId.ChangeKey);
                        }

                        List<string> itemIdCreateList = new List<string>();
                        foreach (ItemChange ic in itemsToGetCreate) {
                            itemIdCreateList.Add(ic.ItemId.ChangeKey);
                        }

                        //Process all deleted items
                        foreach (ItemChange ic in itemChangesDelete) {
                            AppointmentShallow shallowAppt = new AppointmentShallow();
                            // Delete records carry only the item's UniqueId, with every other
                            // field at its default value.
                            shallowAppt.Operation = Operation.Delete;
                            shallowAppt.Id = ic.ItemId.UniqueId;
                            results.Add(shallowAppt);
                        }

                        // With only deletions pending there is nothing to look up, so the new
                        // state is returned right away.
                        if (itemsToGetCreate.Count == 0 && itemsToGetUpdate.Count == 0) {
                            return syncState;
                        }

                        List<ItemChange> itemsToGetALL = new List<ItemChange>();
                        itemsToGetALL.AddRange(itemsToGetCreate);
                        itemsToGetALL.AddRange(itemsToGetUpdate);

                        List<Appointment> masterAppts = new List<Appointment>();
                        List<Appointment> singleAppts = new List<Appointment>();
                        List<string> masterApptIDs = new List<string>();
                        List<Appointment> occurrences = new List<Appointment>();

                        foreach (ItemChange ic in itemsToGetALL) {
                            Appointment appointment = getAppointment(ic);
                            // The keys of singles are added too, so the filter below also keeps
                            // single appointments found by the search.
                            masterApptIDs.Add(appointment.Id.ChangeKey);
                            
                            if (appointment.AppointmentType == AppointmentType.RecurringMaster) {
                                masterAppts.Add(appointment);
                                
                                if (appointment.Recurrence.HasEnd) {
                                    if (latestEnd <= appointment.LastOccurrence.End) {
                                        latestEnd = appointment.LastOccurrence.End;
                                    }
                                }
                                else if (latestEnd <= twoYears) {   // if not HasEnd, then need to try 2 years from today - this is used for END LIMIT
                                    latestEnd = twoYears;
                                }
                            }
                            else {
                                singleAppts.Add(appointment);
                                // A single moved to a later time pushes latestEnd out, so the
                                // search still finds it.
                                if (latestEnd <= appointment.End) {
                                    latestEnd = appointment.End;
                                }
                            }
                        }

                        // Example: the window runs from today minus 30 days to the latest end
                        // seen, rounded up to the next midnight by FindOccurrences.
                        List<Appointment> allMasterAndOccurrences = FindOccurrences(cf, early, latestEnd, twoYears);

                        foreach (Appointment appointment in allMasterAndOccurrences) {
                            if (masterApptIDs.Contains(appointment.Id.ChangeKey)) {
                                occurrences.Add(appointment);
                            }
                        }
                        // fullProps are loaded only for the kept items, in batches whose size
                        // depends on the server version.
                        PopulatePropertiesForAppointments(occurrences, fullProps);

                        //Create new Occurrences List
                        Dictionary<string, List<Appointment>> masterIdToOcc = new Dictionary<string, List<Appointment>>() { };
                        Dictionary<string, Appointment> masterIdToAppt = new Dictionary<string, Appointment>() { };
                        foreach (Appointment masterAppointment in masterAppts) {
                            List<Appointment> occurrenceInstances = new List<Appointment>();
                            masterIdToOcc.Add(masterAppointment.Id.ChangeKey, new List<Appointment>());
                            masterIdToAppt.Add(masterAppointment.Id.ChangeKey, masterAppointment);
                        }

                        Dictionary<string, Appointment> singleApptHM = new Dictionary<string, Appointment>();
                        foreach (Appointment singleApt in singleAppts) {
                            // Each single starts with a null value, which is filled only if the
                            // search returns an item with the same ChangeKey.
                            singleApptHM.Add(singleApt.Id.ChangeKey, null);
                        }

                        foreach (Appointment appointment in occurrences) {
                            string id = appointment.Id.ChangeKey;
                            if (masterIdToOcc.ContainsKey(id)) {
                                List<Appointment> updated = new List<Appointment>();
                                Appointment master = masterIdToAppt[id];
                                masterIdToOcc.TryGetValue(id, out updated);

                                // Occurrences of a series with an end are kept only if the series
                                // ends on or after early; those of an endless series are kept only
                                // if they end by twoYears.
                                if (master.Recurrence.HasEnd) {
                                    if (master.LastOccurrence.End >= early) {
                                        updated.Add(appointment);
                                    }
                                }
                                else if (!master.Recurrence.HasEnd) {
                                    if (appointment.End <= twoYears) {
                                        updated.Add(appointment);
                                    }
                                }
                                masterIdToOcc[id] = updated;
                            }
                            else if (singleApptHM.ContainsKey(id)) {
                                singleApptHM[id] = appointment;
                            }
                        }

                        //Process single appointments
                        foreach (KeyValuePair<string, Appointment> entry in singleApptHM) {
                            String key = entry.Key;
                            Appointment singleAppointmentResult = entry.Value;

                            AppointmentShallow shallowAppt = null;
                            try {
                                // A single still mapped to null makes populateShallowAppointment
                                // throw, so it is logged and skipped.
                                shallowAppt = this.populateShallowAppointment(singleAppointmentResult);
                            }
                            catch (Exception e) {
                                Console.WriteLine(e.Message);
                                Console.WriteLine(e.StackTrace);
                                continue;
                            }

                            // New singles are reported only if they end on or after early.
                            if (itemIdCreateList.Contains(key)) {
                                if (early <= singleAppointmentResult.End) {
                                    shallowAppt.Operation = Operation.Create;
                                    results.Add(shallowAppt);
                                }
                            }
                            else if (itemIdUpdateList.Contains(key)) {

                                if (early <= singleAppointmentResult.End) {
                                    // An update goes out as a Delete of the old record followed by
                                    // a fresh Update with the same Id, so the receiving side sees
                                    // a removal and then a full record.
                                    AppointmentShallow shallowApptDel = new AppointmentShallow();
                                    shallowApptDel.Operation = Operation.Delete;
                                    shallowApptDel.Id = shallowAppt.Id;

                                    shallowAppt.Operation = Operation.Update;

                                    results.Add(shallowApptDel);
                                    results.Add(shallowAppt);
                                }
                            }
                        }
                        //foreach Master appointment
                        foreach (Appointment recurringMaster in masterAppts) {
                            // A newly created series is sent as one Create record per occurrence
                            // found; ProcessOccurrenceInSeries decides which record is flagged as
                            // the last occurrence.
                            if (itemIdCreateList.Contains(recurringMaster.Id.ChangeKey)) {
                                #region Update Occurrences

                                List<Appointment> occurrenceInstances = masterIdToOcc[recurringMaster.Id.ChangeKey];

                                int index = 0;
                                int totalCount = occurrenceInstances.Count;
                                DateTime lastOccurrenceEndTime;
                                if (recurringMaster.Recurrence.HasEnd) {
                                    lastOccurrenceEndTime = recurringMaster.LastOccurrence.End;
                                }

                                //For each occurrence
                                foreach (Appointment appointment in occurrenceInstances) {
                                    index++;

                                    results.Add(ProcessOccurrenceInSeries(latestEnd, recurringMaster, appointment, index, totalCount));
                                }
                                #endregion
                            }
                            else if (itemIdUpdateList.Contains(recurringMaster.Id.ChangeKey)) {
                                #region "Process Updated Occurrences"
                                // A series whose last occurrence ended before early is skipped
                                // entirely.
                                if (recurringMaster.Recurrence.HasEnd && recurringMaster.LastOccurrence.End < early && recurringMaster.LastOccurrence.End < twoYears) {
                                    continue;
                                }

                                //Process deleted occurrences first (for the master appointment Id).
                                List<Appointment> occurrenceInstances = masterIdToOcc[recurringMaster.Id.ChangeKey];
                                if (recurringMaster.DeletedOccurrences != null) {
                                    foreach (DeletedOccurrenceInfo exception in recurringMaster.DeletedOccurrences) {
                                        AppointmentShallow shallowAppt = new AppointmentShallow();

                                        // Removals are keyed by the master ID, which deletes
                                        // everything with that ID on the receiving side
                                        shallowAppt.Id = recurringMaster.Id.UniqueId;
                                        // OccurrenceStartTime carries the original start of the
                                        // removed instance; the Id is the master's, paired with
                                        // this fixed OccurrenceId marker.
                                        shallowAppt.OccurrenceId = "DELETED-OCCURRENCE";
                                        shallowAppt.OccurrenceStartTime = exception.OriginalStart;
                                        shallowAppt.isRecurring = true;
                                        shallowAppt.Operation = ExchangeAPI.Operation.Delete;
                                        results.Add(shallowAppt);
                                    }
                                }

                                //Process updated occurrences.
                                if (recurringMaster.ModifiedOccurrences != null) {
                                    AppointmentShallow lastOccurrence = null;
                                    foreach (OccurrenceInfo occurrence in recurringMaster.ModifiedOccurrences) {
                                        // For an endless series, only edited instances that start
                                        // by twoYears are reported.
                                        if ((recurringMaster.Recurrence.HasEnd) || (!recurringMaster.Recurrence.HasEnd && occurrence.Start <= twoYears)) {
                                            // Bound by id and then loaded with fullProps, which
                                            // costs two server calls per edited instance.
                                            Appointment appointment = Appointment.Bind(this._exchangeWebService, occurrence.ItemId);
                                            appointment.Load(fullProps);
										
                                            AppointmentShallow shallowAppt = null;
                                            try {
                                                shallowAppt = this.populateShallowAppointment(recurringMaster);
                                            }
                                            catch (Exception e) {
                                                Console.WriteLine(e.Message);
                                                Console.WriteLine(e.StackTrace);
                                                continue;
                                            }

                                            shallowAppt.OccurrenceId = appointment.Id.UniqueId;
                                            shallowAppt.StartTime = recurringMaster.FirstOccurrence.Start; // So we always get ALL occurrences - RMS filtering will get rid of them
                                            shallowAppt.OccurrenceStartTime = appointment.Start;
                                            shallowAppt.OccurrenceEndTime = appointment.End;
                                            shallowAppt.isRecurring = true; // Just clarifying
                                            shallowAppt.IsLastOccurrence = false;
                                            if (appointment.Subject != null && !appointment.Subject.Equals(recurringMaster.Subject)) {
                                                shallowAppt.OccurrenceSubject = appointment.Subject;// Means one was CREATED from scratch (overridden subject or body), and therefore needs its ID sent
                                            }
                                            if (appointment.Body.Text != null && !appointment.Body.Text.Equals(recurringMaster.Body.Text)) {
                                                shallowAppt.OccurrenceDetails = sanitizeBody(appointment.Body);
                                            }
                                            // Attendees here are only the instance's required
                                            // attendees, unlike populateShallowAppointment, which
                                            // also adds the optional ones.
                                            List<string> attendeeEmails = new List<String>();
                                            AttendeeCollection value = appointment.RequiredAttendees;
                                            foreach (Attendee reqAtt in value) {
                                                attendeeEmails.Add(reqAtt.Name);
                                            }
                                            shallowAppt.Attendees = attendeeEmails;
                                            shallowAppt.Operation = ExchangeAPI.Operation.Update;
                                            results.Add(shallowAppt);
                                            lastOccurrence = shallowAppt;
                                        }
                                    }

                                    //since this is the last occurrence
                                    if (lastOccurrence != null) {
                                        // The last edited instance reported gets IsLastOccurrence,
                                        // whether or not it is the final instance of the series.
                                        lastOccurrence.IsLastOccurrence = true;
                                    }
                                }

                                // Delete the whole series and then re-create its occurrences,
                                // so that occurrence instances are removed when the master
                                // series changes

                                if (GetExchangeServerVersion().StartsWith("15") || GetExchangeServerVersion().StartsWith("14")) {
                                    //Can delete and recreate whole series
                                    AppointmentShallow deleteShallowNotificationAppt = new AppointmentShallow();
                                    // This branch runs only on servers whose version string starts
                                    // with "14" or "15", and each test calls
                                    // GetExchangeServerVersion, which binds the Calendar again. A
                                    // Delete for the master id is queued, then every found
                                    // occurrence is sent again as an Update. On other servers,
                                    // including an unknown version, the series gets only the
                                    // deletion and edit records above.
                                    deleteShallowNotificationAppt.Operation = ExchangeAPI.Operation.Delete;
                                    deleteShallowNotificationAppt.Id = recurringMaster.Id.UniqueId;
                                    results.Add(deleteShallowNotificationAppt);

                                    #region "Re-Create All"
                                    AppointmentShallow Last = null;
                                    foreach (Appointment occurrence in occurrenceInstances) {
                                        if ((recurringMaster.Recurrence.HasEnd) || (!recurringMaster.Recurrence.HasEnd && occurrence.Start <= twoYears)) {
                                            AppointmentShallow createApptShallowNotification = null;
                                            try {
                                                createApptShallowNotification = this.populateShallowAppointment(recurringMaster);
                                            }
                                            catch (Exception e) {
                                                Console.WriteLine(e.Message);
                                                Console.WriteLine(e.StackTrace);
                                                continue;
                                            }
                                            createApptShallowNotification.OccurrenceId = occurrence.Id.UniqueId;
                                            createApptShallowNotification.StartTime = recurringMaster.FirstOccurrence.Start; // So we always get ALL occurrences - RMS filtering will get rid of them
                                            createApptShallowNotification.OccurrenceStartTime = occurrence.Start;
                                            createApptShallowNotification.OccurrenceEndTime = occurrence.End;
                                            createApptShallowNotification.isRecurring = true; // Just clarifying
                                            createApptShallowNotification.IsLastOccurrence = false;
                                            if (occurrence.Subject != null && !occurrence.Subject.Equals(recurringMaster.Subject)) {
                                                createApptShallowNotification.OccurrenceSubject = occurrence.Subject;// Means one was CREATED from scratch (overridden subject or body), and therefore needs its ID sent
                                            }
                                            if (occurrence.Body != null && occurrence.Body.Text != null && !occurrence.Body.Text.Equals(recurringMaster.Body.Text)) {
                                                createApptShallowNotification.OccurrenceDetails = sanitizeBody(occurrence.Body);
                                            }
                                            List<String> attendeeEmails = new List<String>();
                                            // Attendee lists are replaced only for plain
                                            // occurrences, using the master's required attendees;
                                            // exceptions keep the master's required and optional
                                            // attendees from populateShallowAppointment.
                                            if (occurrence.AppointmentType == AppointmentType.Occurrence) {
                                                foreach (Attendee reqAtt in recurringMaster.RequiredAttendees) {
                                                    attendeeEmails.Add(reqAtt.Name);
                                                }
                                                createApptShallowNotification.Attendees = attendeeEmails;
                                            }
                                            createApptShallowNotification.Operation = ExchangeAPI.Operation.Update;
                                            results.Add(createApptShallowNotification);
                                            Last = createApptShallowNotification;
                                        }
                                    }
                                    if (Last != null) {
                                        // Flags the last instance sent again. EndTime is not
                                        // widened in this loop, so it keeps the master's End from
                                        // populateShallowAppointment.
                                        Last.IsLastOccurrence = true;
                                    }
                                    #endregion
                                }
                                #endregion
                            }
                        }
                    }
                }
                catch (Exception e) {
                    throw e;
                }
            }
            return syncState;
        }

        /// <summary>
        /// Finds the instances of one series. The search runs from the first occurrence to the last
        /// occurrence's end, or to two years and a day after the first start when the series is
        /// endless. It keeps only items of type Occurrence whose ChangeKey equals the master's, so
        /// edited instances of type Exception are not returned.
        /// </summary>
        public List<Appointment> getOccurrencesForRecurringMaster(CalendarFolder cf, Appointment recurringMaster) {
            DateTime early = recurringMaster.FirstOccurrence.Start;
            DateTime twoYears = early.AddYears(2).AddDays(1);
            DateTime latestEnd = DateTime.Now;

            if (recurringMaster.Recurrence.HasEnd) {
                latestEnd = recurringMaster.LastOccurrence.End;
            }
            else if (!recurringMaster.Recurrence.HasEnd) {
                latestEnd = twoYears;
            }

            List<Appointment> occurrenceInstances = new List<Appointment>();
            List<Appointment> allMasterAndOccurrences = FindOccurrences(cf, early, latestEnd, twoYears);
            foreach (Appointment appointment in allMasterAndOccurrences) {
                if (appointment.AppointmentType == AppointmentType.Occurrence) {
                    if (recurringMaster.Id.ChangeKey == appointment.Id.ChangeKey) {
                        occurrenceInstances.Add(appointment);
                    }
                }
            }
            return occurrenceInstances;
        }
        #region PopulateProperties
        /// <summary>
        /// Loads props through LoadPropertiesForItems in batches of 100; for example, 250 items
        /// load as 100, 100 and 50. A failure is not retried and propagates, and a null or empty
        /// list does nothing.
        /// </summary>
        public void PopulatePropertiesForItems(List<Item> items, PropertySet props) {
            if (items != null && items.Count > 0) {
                int bind_amount = 100;	// try loading in groups of 100 -- 250 should be batch max, but too large may hit other problems
                int idx = 0;
                int left = 0;
                while (idx < items.Count) {
                    left = items.Count - idx;
                    bind_amount = left > bind_amount ? bind_amount : left;
                    this._exchangeWebService.LoadPropertiesForItems(items.GetRange(idx, bind_amount), props);
                    idx += bind_amount;
                }
            }
        }

        /// <summary>
        /// Loads props in batches sized by server version and shrinks the batch after each failure:
        /// a version starting "14" starts at 150, "15" at 250, and anything else at 100. The retry
        /// count covers the whole list and is never reset, so a fourth failure anywhere throws.
        /// Example on version 15: 250 fails, 125 fails, then 100 is used for the rest until another
        /// failure drops it to 50.
        /// </summary>
        public void PopulatePropertiesForAppointments(List<Appointment> appointments, PropertySet props) {
            if (appointments != null && appointments.Count > 0) {
                int bindAmount = 0;
                int index = 0;
                int left = 0;
                int retryCount = 0;
                Dictionary<int, int> bindAmountLevels = new Dictionary<int, int>();
                if (this.GetExchangeServerVersion().StartsWith("14")) {
                    bindAmountLevels.Add(0, 150);
                    bindAmountLevels.Add(1, 125);
                    bindAmountLevels.Add(2, 100);
                    bindAmountLevels.Add(3, 50);
                    bindAmount = 150;
                }
                else if (this.GetExchangeServerVersion().StartsWith("15")) {
                    bindAmountLevels.Add(0, 250);
                    bindAmountLevels.Add(1, 125);
                    bindAmountLevels.Add(2, 100);
                    bindAmountLevels.Add(3, 50);
                    bindAmount = 250;
                }
                else {
                    bindAmountLevels.Add(0, 100);
                    bindAmountLevels.Add(1, 75);
                    bindAmountLevels.Add(2, 50);
                    bindAmountLevels.Add(3, 25);
                    bindAmount = 100;
                }

                while (index < appointments.Count) {
                    try {
                        left = appointments.Count - index;
                        // The batch is clipped to what is left and keeps that size afterwards.
                        bindAmount = left > bindAmount ? bindAmount : left;
                        this.ExchangeService.LoadPropertiesForItems(appointments.GetRange(index, bindAmount), props);
                        index += bindAmount;
                    }
                    catch (Exception e) {
                        retryCount++;

                        if (retryCount > 3) {
                            throw new Exception("Exception loading appointments properties !", e);
                        }

                        // A failed batch is retried from the same index, so no item is skipped.
                        bindAmount = bindAmountLevels[retryCount];
                        continue;
                    }
                }
            }
        }
        #endregion PopulateProperties
        #endregion Pure RMS API

        #region EWS API
        /// <summary>
        /// Entry point for room calendar sync. An empty state runs the first sync with the optional
        /// startDate to endDate filter; any other state runs the incremental sync, which ignores
        /// the dates. Records are appended to the caller's results list, which is not cleared, and
        /// the returned state is what the next call should pass.
        /// </summary>
        public String SyncRoomAppointments(String mailboxEmailAddress,
        String syncState,
        DateTime startDate, DateTime endDate,
        List<AppointmentShallow> results) {
            this._validateWebServiceSession();
            #region "Get Current Version"
            if (syncState == null || syncState.Equals("")) //Initial sync
            {
                try {
                    syncState = performInitialAppointmentSync(mailboxEmailAddress,
                        syncState, startDate, endDate, results);
                }
                catch (Exception e) {
                    throw e;
                }
            }
            else {
                //Subsequent sync
                syncState = performSubsequentAppointmentSync(mailboxEmailAddress,
                syncState, results);
            }
            #endregion "Get Current Version"
            return syncState;
        }

        /// <summary>
        /// Cancels a meeting by its id. Items in the organizer's Calendar with exactly the same
        /// start and end are compared by ICalUid to find the organizer's own copy. Without a match,
        /// the given item is moved to Deleted Items and no notices are sent. With a match, the
        /// organizer's copy is cancelled; if that raises a ServiceResponseException whose code
        /// value is 208, the copy is deleted the same way instead.
        /// </summary>
        public void CancelAppointment(String appointmentID) {
            _validateWebServiceSession();
            try {
                // Bound under whatever ImpersonatedUserId the shared service holds at this point.
                Appointment appointment = Appointment.Bind(_exchangeWebService,new ItemId(appointmentID));
                if (null == appointment.Organizer) {
                    throw new Exception(ORGANIZER_IS_NULL);
                }
                else {
                    // Opening the organizer's calendar switches the shared service to that mailbox
                    // for the search and binds that follow.
                    CalendarFolder organizerCalendar = _openUserCalendarFolder(appointment.Organizer.Address);
                    SearchFilter.SearchFilterCollection sfc = new SearchFilter.SearchFilterCollection();
                    // Both filters must hold, because a SearchFilterCollection combines its
                    // filters with And by default; at most five matches come back, carrying ids
                    // only.
                    sfc.Add(new SearchFilter.IsEqualTo(AppointmentSchema.Start, appointment.Start));
                    sfc.Add(new SearchFilter.IsEqualTo(AppointmentSchema.End, appointment.End));
                    ItemView iv = new ItemView(5);
                    iv.PropertySet = new PropertySet(BasePropertySet.IdOnly);

                    FindItemsResults<Item> fItems = 
                        _exchangeWebService.FindItems(organizerCalendar.Id, sfc, iv);

                    Appointment primeAppointment = null;

                    foreach (Item item in fItems) {
                        primeAppointment = item as Appointment;
                        // All copies of a meeting share one ICalUid, so equality picks the
                        // organizer's copy out of the items at the same time.
                        primeAppointment.Load(new PropertySet(ItemSchema.Id, AppointmentSchema.ICalUid));
                        if (primeAppointment.ICalUid == appointment.ICalUid) {
                            appointment = Appointment.Bind(this._exchangeWebService, primeAppointment.Id);
                            break;
                        }
                        primeAppointment = null;
                    }

                    //Without a prime copy in the organizer's calendar the appointment is deleted directly, and there is nothing left to cancel
                    if (fItems.TotalCount == 0 || primeAppointment == null) {
                        appointment.Delete(DeleteMode.MoveToDeletedItems, SendCancellationsMode.SendToNone);
                        return;
                    }
                    
                    try {
                        appointment.CancelMeeting("Cancelled by RMS");
                    }
                    catch (Microsoft.Exchange.WebServices.Data.ServiceResponseException e) {
                        if ((int)e.ErrorCode == 208) {
                            //Cancelling failed, so delete the appointment instead
                            appointment.Delete(DeleteMode.MoveToDeletedItems, SendCancellationsMode.SendToNone);
                        }
                        else {
                            throw e;
                        }
                    }
                }
            }
            catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Creates a busy appointment with no reminder in the mailbox's Calendar without sending
        /// invitations, then reloads its conflict data. If any conflicting meeting is not
        /// cancelled, the new appointment is hard-deleted and an exception reports the count.
        /// </summary>
        public void CreateAppointment(String mailboxEmailAddress, DateTime startTime,
            DateTime endTime, String subject, String details) {
            _validateWebServiceSession();
            try {
                CalendarFolder cf = _openUserCalendarFolder(mailboxEmailAddress);
                Appointment a = new Appointment(_exchangeWebService);
                a.Start = startTime;
                a.End = endTime;
                a.Subject = subject;
                a.Body = new MessageBody(BodyType.Text, details);
                a.IsReminderSet = false;
                a.IsResponseRequested = false;
                a.LegacyFreeBusyStatus = LegacyFreeBusyStatus.Busy;
                a.Save(cf.Id, SendInvitationsMode.SendToNone);

                // Conflict data exists only on the saved item and must be loaded before
                // _getConflictCount reads it.
                a.Load(new PropertySet(ItemSchema.Id, AppointmentSchema.ConflictingMeetingCount, AppointmentSchema.ConflictingMeetings));
                int conflictCount = this._getConflictCount(a);
                if (conflictCount > 0) {
                    a.Delete(DeleteMode.HardDelete, SendCancellationsMode.SendToNone);
                    // Example: two conflicts give "...conflicts with 2 other meetings.", and one
                    // conflict gives "meeting".
                    throw new Exception(String.Format("Could not create a meeting in this time slot.  It conflicts with {0} other meeting{1}.", conflictCount, conflictCount > 1 ? "s" : ""));
                }
            }
            catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Changes an appointment's end, then checks for conflicts; if any meeting that is not
        /// cancelled clashes, the old end is written back and an exception is thrown.
        /// </summary>
        public void ModifyAppointmentEndTime(String mailboxEmailAddress, String appointmentID, DateTime endTime) {
            try {
                _validateWebServiceSession();
                // Only the side effect is needed: the call points the shared service at that
                // mailbox so the bind below runs there, and the returned folder is discarded.
                _openUserCalendarFolder(mailboxEmailAddress);
                Appointment a = Appointment.Bind(_exchangeWebService, new ItemId(appointmentID));
                DateTime originalEndTime = a.End;
                a.End = endTime;
                // NeverOverwrite makes the update fail rather than overwrite a copy that changed
                // on the server after it was bound.
                a.Update(ConflictResolutionMode.NeverOverwrite, SendInvitationsOrCancellationsMode.SendToNone);
                a.Load(new PropertySet(ItemSchema.Id, AppointmentSchema.ConflictingMeetingCount, AppointmentSchema.ConflictingMeetings));

                int conflictCount = this._getConflictCount(a);
                if (conflictCount > 0) {
                    a.End = originalEndTime;
                    a.Update(ConflictResolutionMode.NeverOverwrite, SendInvitationsOrCancellationsMode.SendToNone);
                    throw new Exception(String.Format("-> Could not extend meeting.  It conflicts with {0} other meeting{1}.", conflictCount, conflictCount > 1 ? "s" : ""));
                }
            }
            catch (Exception e) {
                throw e;
            }
        }

        public string GetExchangeServerVersion() {
            try {
                Folder.Bind(this._exchangeWebService,WellKnownFolderName.Calendar);
                return String.Format("{0}.{1}.{2}.{3} {4}",
                    _exchangeWebService.ServerInfo.MajorVersion,
                    _exchangeWebService.ServerInfo.MinorVersion,
                    _exchangeWebService.ServerInfo.MajorBuildNumber,
                    _exchangeWebService.ServerInfo.MinorBuildNumber,
                    _exchangeWebService.ServerInfo.VersionString);
            }
            catch (Exception) {
                //Users with some permissions will not have access to the server info
                return "0.0.0.0 Unknown";
            }
        }

        /// <summary>
        /// Throws if neither impersonation nor delegate access opens the mailbox's Calendar; when
        /// impersonation worked, the shared service stays pointed at that mailbox afterwards.
        /// </summary>
        public void VerifyMailboxAccess(String mailboxEmailAddress) {
            _openUserCalendarFolder(mailboxEmailAddress);
        }
        #endregion

        #region HELPER METHODS
        // We can only call this method when there's an opportunity to 
        // test the session -
        // right after a login attempt, or
        // when a Class-level function that uses the session object
        // is called
        private void _validateWebServiceSession() {
            if (_authenticated == false) {
                throw new Exception(SESSION_INVALID_ERROR_STRING);
            }
        }

        public CalendarFolder _openUserCalendarFolder(String mailboxEmailAddress) {
            CalendarFolder calendarFolder = null;

            try {
                // Try impersonating the mailbox owner first; fall back to delegate access if impersonation is refused
                _exchangeWebService.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, mailboxEmailAddress);
				                calendarFolder = CalendarFolder.Bind(_exchangeWebService, WellKnownFolderName.Calendar);
                return calendarFolder;
            }
            catch (ServiceResponseException e) {
                if (!(_impersonationErrors.Contains(e.ErrorCode))) {
                    throw e;
                }
            }
            catch (Exception e) {
                throw e;
            }

            try {
                _exchangeWebService.ImpersonatedUserId = null;
                calendarFolder = (CalendarFolder)Folder.Bind(_exchangeWebService, new FolderId(WellKnownFolderName.Calendar, mailboxEmailAddress));
                return calendarFolder;
            }
            catch (Exception e) {
                // In certificate mode domain and user are null, so this part of the message shows
                // only a backslash.
                throw new Exception(String.Format("User {1} was denied access to the Calendar folder in mailbox {0}.",
                    mailboxEmailAddress, _domain + "\\" + _userID));
            }
        }

        /// <summary>
        /// Counts conflicting meetings that are not cancelled. The caller must already have loaded
        /// ConflictingMeetingCount and ConflictingMeetings. Each conflict is then loaded for
        /// IsCancelled, one server call apiece, and a count of zero returns 0 without any calls.
        /// </summary>
        public Int32 _getConflictCount(Appointment appointmentToCheck) {
            Int32 conflicts = 0;

            if (appointmentToCheck.ConflictingMeetingCount > 0) {
                PropertySet ConflictStatusPropSet = new PropertySet(ItemSchema.Id,
                    AppointmentSchema.IsCancelled);
                foreach (Appointment currConflict in appointmentToCheck.ConflictingMeetings) {
                    currConflict.Load(ConflictStatusPropSet);
                    if (!currConflict.IsCancelled) {
                        conflicts++;
                    }
                }
            }

            return conflicts;
        }
        #endregion HELPER METHODS
    }
}
