/*
 * Both constructor paths of ExchangeAPI go through here. Each first creates the EWS service object
 * for the given URL, then hands the service field by reference to set either domain and password
 * credentials or a client certificate.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Microsoft.Exchange.WebServices.Data;

namespace ExchangeEWSPlugin {
    public partial class ExchangeAPI {
        private void _constructorImpl(String webServiceURL, String domain, String userID, String password) {
            _createService(webServiceURL);
            _setCredentials(ref _exchangeWebService, domain, userID, password);
        }

        private void _constructorImplCertificate(String webServiceURL, X509Certificate2 x509Certificate) {
            _createService(webServiceURL);
            _setCredentialsCertificate(ref _exchangeWebService, x509Certificate);
        }

        // The service works in UTC, as the appointment times are compared with UTC dates
        private void _createService(String webServiceURL) {
            _exchangeWebService = new ExchangeService(ExchangeVersion.Exchange2010_SP2, TimeZoneInfo.Utc);
            _exchangeWebService.Url = new Uri(webServiceURL);
            liteProps = constructLitePropertySet();
            fullProps = constructFullPropertySet();
            // ServicePointManager is process-wide, so this callback validates the server
            // certificate of every HTTPS connection the process makes, not only this service's.
            ServicePointManager.ServerCertificateValidationCallback = ServerValidationCallback;
        }
    }
}
