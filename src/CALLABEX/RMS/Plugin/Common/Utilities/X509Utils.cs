/*
 * Turns certificate-related enum values into readable descriptions, and loads a certificate from a
 * Windows certificate store named by a backslash path. Descriptions come from two static
 * registries keyed by enum type. _mapList holds dictionaries keyed by the enum values themselves,
 * and _stringList holds lists keyed by member names. GetEnumValueDescription tries the first
 * registry, then the second. GetEnabledFlags splits an int bitfield into the flag members it
 * contains. Every public method swallows exceptions and returns its default (empty string, empty
 * list or null), so a caller cannot tell a failure from a value with no match.
 */
using System;
using System.Linq;
using System.Collections;
using System.Net.Security;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace CALLABEX.RMS.Plugin.Common.Utilities
{
    public class X509Utils
    {
        #region ctor

        /// <summary>
        /// The constructor stores nothing; every member is static, so an instance carries no state.
        /// </summary>
        public X509Utils(string value)
        {
        }


        #endregion

        #region public methods
        /// <summary>
        /// Finds the description for enumValue by its runtime type. TEnum must be that same enum
        /// type, or the cast to Dictionary&lt;TEnum, string&gt; throws, the exception is swallowed
        /// and the empty string comes back; a null enumValue ends the same way.
        /// </summary>
        public static string GetEnumValueDescription<TEnum> (Enum enumValue)
        {
            string enumDescription = string.Empty;
            try
            {
                Type enumType = enumValue.GetType();
                // Value-keyed dictionaries are tried before name-keyed lists, so a type registered
                // in both would only ever use its dictionary.
                if (_mapList.ContainsKey(enumType))
                {
                    Dictionary<TEnum, string> enumMap = (Dictionary<TEnum, string>)_mapList[enumType];
                    Type enumUnderlyingType = Enum.GetUnderlyingType(enumType);
                    foreach(TEnum key in enumMap.Keys)
                    {
                        // enumValue arrives as Enum rather than TEnum, so each key is compared by
                        // member name instead of being looked up directly. A value with no single
                        // member name, such as a combination of two flags, never matches and
                        // yields the empty string.
                        if (Enum.GetName(enumType, key) == Enum.GetName(enumType, enumValue))
                        {
                            return enumMap[key];
                        }
                    }
                }
                else if (_stringList.ContainsKey(enumType))
                {
                    List<KeyValuePair<string, string>> enumMap = _stringList[enumType];
                    Type enumUnderlyingType = Enum.GetUnderlyingType(enumType);
                    foreach (KeyValuePair<string, string> key in enumMap)
                    {
                        // ToString gives the member name. X509ContentType has two names for one
                        // value (Pkcs12 and Pfx, as their descriptions say), and for that value
                        // only the name the runtime returns is matched.
                        if (key.Key == enumValue.ToString())
                        {
                            return key.Value;
                        }
                    }
                }

            }
            catch (Exception )
            { }
            return enumDescription;
        }
        /// <summary>
        /// Returns the members of TEnum whose bits are all set in bitfield, in the order
        /// Enum.GetValues yields them. Example: with members 4 and 6, a bitfield of 5 gives only 4,
        /// because 5 &amp; 6 is 4, not 6.
        /// </summary>
        public static List<TEnum> GetEnabledFlags<TEnum>(int bitfield)
        {
            List<TEnum> enabledFlags = new List<TEnum>();
            try
            {
                Type enumType = typeof(TEnum);
                // Enums without [Flags] are refused; the exception is caught below and the empty
                // list is returned.
                if (enumType.GetCustomAttributes(typeof(FlagsAttribute), true).Length == 0)
                {
                    throw new Exception();
                }
                Type enumUnderlyingType = Enum.GetUnderlyingType(enumType);
                // ChangeType throws an OverflowException when bitfield does not fit the underlying
                // type, for example a negative value for an unsigned-backed enum, which also ends
                // in the empty list.
                Convert.ChangeType(bitfield, enumUnderlyingType); // check for the appropriate data type for bit operation
                foreach(object val in Enum.GetValues(typeof(TEnum)))
                {
                    // The (int) casts below unbox this value, so they succeed only for int-backed
                    // enums; for any other underlying type the first cast throws and the empty
                    // list comes back. Zero-valued members are skipped because every bitfield
                    // would contain them.
                    object underlyingValue = Convert.ChangeType(val, enumUnderlyingType);
                    // A member counts only when all of its bits are set, so a combined member
                    // such as AllFlags is not reported for one of its parts.
                    if ((int)underlyingValue != 0 && (bitfield & (int)underlyingValue) == (int)underlyingValue)
                    {
                        enabledFlags.Add((TEnum)val);
                    }
                }
            }
            catch(Exception )
            { }
            return enabledFlags;
        }
        /// <summary>
        /// Reads a path of the form Location\Store\SerialNumber. For example,
        /// "LocalMachine\Personal\0A1B" gives location LocalMachine, store "My" and serial "0A1B".
        /// Returns null on any failure: a null path, fewer than three parts, a store that does not
        /// exist or no certificate with that serial.
        /// </summary>
        public static X509Certificate2 GetCertificateFromStore(string certificateStorePath)
        {
            X509Certificate2 x509Certificate2 = null;

            try
            {
                // Empty entries are dropped, so leading, trailing or doubled backslashes do not
                // shift the parts.
                string[] certPathComponents = certificateStorePath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                StoreLocation storeLocation;
                // Any first part other than LocalMachine, matched without case, falls back to
                // CurrentUser, including misspellings.
                if (certPathComponents[0].Equals(StoreLocation.LocalMachine.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    storeLocation = StoreLocation.LocalMachine;
                else
                    storeLocation = StoreLocation.CurrentUser;

                // "Personal" is the name shown to users, while the store itself is named "My", so
                // it is translated before the store is opened.
                if (certPathComponents[1].Equals("Personal", StringComparison.InvariantCultureIgnoreCase))
                    certPathComponents[1] = "My";

                X509Store store = new X509Store(certPathComponents[1], storeLocation);
                // OpenExistingOnly makes opening a missing store throw instead of creating it,
                // which leads to the null result.
                store.Open(OpenFlags.OpenExistingOnly);
                foreach (X509Certificate2 x509Cert in store.Certificates)
                {
                    // Serial numbers are compared as text without case, so upper or lower case hex
                    // digits both match, and the first matching certificate wins.
                    if (x509Cert.SerialNumber.Equals(certPathComponents[2], StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The result is a new object built from the encoded certificate bytes, not
                        // the instance held by the store's collection.
                        x509Certificate2 = new X509Certificate2(x509Cert.RawData);
                        break;
                    }
                }
                store.Close();
            }
            catch (Exception )
            {
            }
            return x509Certificate2;
        }

        #endregion

        #region internal properties/members

        /// <summary>
        /// Looked up by member name, so only named members such as NoFlag and AllFlags can be
        /// described; any other combination of flags gets no text.
        /// </summary>
        private static Dictionary<X509VerificationFlags, string> _verificationFlagToDescriptionMap =
            new Dictionary<X509VerificationFlags, string>() 
            {
                { X509VerificationFlags.NoFlag, "No flags pertaining to verification are included." },
                { X509VerificationFlags.IgnoreNotTimeValid, "Ignore certificates in the chain that are not valid either because they have expired or they are not yet in effect when determining certificate validity." },
                { X509VerificationFlags.IgnoreCtlNotTimeValid, "Ignore that the certificate trust list (CTL) is not valid, for reasons such as the CTL has expired, when determining certificate verification." },
                { X509VerificationFlags.IgnoreNotTimeNested, "Ignore that the CA (certificate authority) certificate and the issued certificate have validity periods that are not nested when verifying the certificate. For example, the CA cert can be valid from January 1 to December 1 and the issued certificate from January 2 to December 2, which would mean the validity periods are not nested." },
                { X509VerificationFlags.IgnoreInvalidBasicConstraints, "Ignore that the basic constraints are not valid when determining certificate verification." },
                { X509VerificationFlags.AllowUnknownCertificateAuthority, "Ignore that the chain cannot be verified due to an unknown certificate authority (CA)." },
                { X509VerificationFlags.IgnoreWrongUsage, "Ignore that the certificate was not issued for the current use when determining certificate verification." },
                { X509VerificationFlags.IgnoreInvalidName, "Ignore that the certificate has an invalid name when determining certificate verification." },
                { X509VerificationFlags.IgnoreInvalidPolicy, "Ignore that the certificate has invalid policy when determining certificate verification." },
                { X509VerificationFlags.IgnoreEndRevocationUnknown, "Ignore that the end certificate (the user certificate) revocation is unknown when determining certificate verification." },
                { X509VerificationFlags.IgnoreCtlSignerRevocationUnknown, "Ignore that the certificate trust list (CTL) signer revocation is unknown when determining certificate verification." },
                { X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown, "Ignore that the certificate authority revocation is unknown when determining certificate verification." },
                { X509VerificationFlags.IgnoreRootRevocationUnknown, "Ignore that the root revocation is unknown when determining certificate verification." },
                { X509VerificationFlags.AllFlags, "All flags pertaining to verification are included." },
            };

        /// <summary>
        /// Describes each X509RevocationFlag member for GetEnumValueDescription.
        /// </summary>
        private static Dictionary<X509RevocationFlag, string> _revocationFlagToDescriptionMap =
                        new Dictionary<X509RevocationFlag, string>() 
            {
                { X509RevocationFlag.EndCertificateOnly, "Only the end certificate is checked for revocation." },
                { X509RevocationFlag.EntireChain, "The entire chain of certificates is checked for revocation." },
                { X509RevocationFlag.ExcludeRoot, "The entire chain, except the root certificate, is checked for revocation." },
            };

        private static Dictionary<X509RevocationMode, string> _revocationModeToDescriptionMap =
                        new Dictionary<X509RevocationMode, string>() 
            {
                { X509RevocationMode.NoCheck, "No revocation check is performed on the certificate." },
                { X509RevocationMode.Online, "A revocation check is made using an online certificate revocation list (CRL)." },
                { X509RevocationMode.Offline, "A revocation check is made using a cached certificate revocation list (CRL)." },
            };

        /// <summary>
        /// Like the verification map, only single named status flags have text; a combined status
        /// value gets the empty string.
        /// </summary>
        private static Dictionary<X509ChainStatusFlags, string> _statusFlagToDescriptionMap =
                        new Dictionary<X509ChainStatusFlags, string>() 
            {
                { X509ChainStatusFlags.NoError, "Specifies that the X509 chain has no errors." },
                { X509ChainStatusFlags.NotTimeValid, "Specifies that the X509 chain is not valid due to an invalid time value, such as a value that indicates an expired certificate." },
                { X509ChainStatusFlags.NotTimeNested, "Deprecated, this flag has no effect." },
                { X509ChainStatusFlags.Revoked, "Specifies that the X509 chain is invalid due to a revoked certificate." },
                { X509ChainStatusFlags.NotSignatureValid, "Specifies that the X509 chain is invalid due to an invalid certificate signature." },
                { X509ChainStatusFlags.NotValidForUsage, "Specifies that the key usage is not valid." },
                { X509ChainStatusFlags.UntrustedRoot, "Specifies that the X509 chain is invalid due to an untrusted root certificate." },
                { X509ChainStatusFlags.RevocationStatusUnknown, "Specifies that it is not possible to determine whether the certificate has been revoked. This can be due to the certificate revocation list (CRL) being offline or unavailable." },
                { X509ChainStatusFlags.Cyclic, "Specifies that the X509 chain could not be built." },
                { X509ChainStatusFlags.InvalidExtension, "Specifies that the X509 chain is invalid due to an invalid extension." },
                { X509ChainStatusFlags.InvalidPolicyConstraints, "Specifies that the X509 chain is invalid due to invalid policy constraints." },
                { X509ChainStatusFlags.InvalidBasicConstraints, "Specifies that the X509 chain is invalid due to invalid basic constraints." },
                { X509ChainStatusFlags.InvalidNameConstraints, "Specifies that the X509 chain is invalid due to invalid name constraints." },
                { X509ChainStatusFlags.HasNotSupportedNameConstraint, "Specifies that the certificate does not have a supported name constant or has a name constant that is unsupported." },
                { X509ChainStatusFlags.HasNotDefinedNameConstraint, "Specifies that the certificate has an undefined name constant." },
                { X509ChainStatusFlags.HasNotPermittedNameConstraint, "Specifies that the certificate has an impermissible name constraint." },
                { X509ChainStatusFlags.HasExcludedNameConstraint, "Specifies that the X509 chain is invalid because a certificate has excluded a name constraint." },
                { X509ChainStatusFlags.PartialChain, "Specifies that the X509 chain could not be built up to the root certificate." },
                { X509ChainStatusFlags.CtlNotTimeValid, "Specifies that the certificate trust list (CTL) is not valid because of an invalid time value, such as one that indicates that the CTL has expired." },
                { X509ChainStatusFlags.CtlNotSignatureValid, "Specifies that the certificate trust list (CTL) contains an invalid signature." },
                { X509ChainStatusFlags.CtlNotValidForUsage, "Specifies that the certificate trust list (CTL) is not valid for this use." },
                { X509ChainStatusFlags.OfflineRevocation, "Specifies that the online certificate revocation list (CRL) the X509 chain relies on is currently offline." },
                { X509ChainStatusFlags.NoIssuanceChainPolicy, "Specifies that there is no certificate policy extension in the certificate. This error would occur if a group policy has specified that all certificates must have a certificate policy." },
            };

        /// <summary>
        /// Each usage bit has its own entry, so a combined usage value is described only after
        /// GetEnabledFlags splits it into members.
        /// </summary>
        private static Dictionary<X509KeyUsageFlags, string> _keyUsageFlagToDescriptionMap =
                        new Dictionary<X509KeyUsageFlags, string>() 
            {
                { X509KeyUsageFlags.None, "No key usage parameters." },
                { X509KeyUsageFlags.EncipherOnly, "The key can be used for encryption only." },
                { X509KeyUsageFlags.CrlSign, "The key can be used to sign a certificate revocation list (CRL)." },
                { X509KeyUsageFlags.KeyCertSign, "The key can be used to sign certificates." },
                { X509KeyUsageFlags.KeyAgreement, "The key can be used to determine key agreement, such as a key created using the Diffie-Hellman key agreement algorithm." },
                { X509KeyUsageFlags.DataEncipherment, "The key can be used for data encryption." },
                { X509KeyUsageFlags.KeyEncipherment, "The key can be used for key encryption." }, 
                { X509KeyUsageFlags.NonRepudiation, "The key can be used for authentication." }, 
                { X509KeyUsageFlags.DigitalSignature, "The key can be used as a digital signature." }, 
                { X509KeyUsageFlags.DecipherOnly, "The key can be used for decryption only." },
            };

        /// <summary>
        /// Registered in _mapList like the X509 maps, so SslPolicyErrors values are described by
        /// the same lookup.
        /// </summary>
        private static Dictionary<SslPolicyErrors, string> _sslPolicyErrorToDescriptionMap =
                new Dictionary<SslPolicyErrors, string>() 
            {
                { SslPolicyErrors.None, "No SSL policy errors." },
                { SslPolicyErrors.RemoteCertificateNotAvailable, "Certificate not available." },
                { SslPolicyErrors.RemoteCertificateNameMismatch, "Certificate name mismatch." },
                { SslPolicyErrors.RemoteCertificateChainErrors, "ChainStatus has returned a non empty array." },
            };

        /// <summary>
        /// Each key must be the exact enum type used as the keys of its dictionary, or the cast in
        /// GetEnumValueDescription fails. Static initializers run in textual order, so this field
        /// must stay below the maps it lists; placed above them it would hold null values.
        /// </summary>
        private static Dictionary<Type, IDictionary> _mapList =
            new Dictionary<Type, IDictionary>()
            {
                {typeof(X509VerificationFlags), _verificationFlagToDescriptionMap},
                {typeof(X509RevocationFlag), _revocationFlagToDescriptionMap},
                {typeof(X509RevocationMode), _revocationModeToDescriptionMap},
                {typeof(X509ChainStatusFlags), _statusFlagToDescriptionMap},
                {typeof(X509KeyUsageFlags), _keyUsageFlagToDescriptionMap},
                {typeof(SslPolicyErrors), _sslPolicyErrorToDescriptionMap},
            };

        /// <summary>
        /// Keyed by member name, so X509ContentType is described through the string ToString
        /// returns. Each key must be spelled exactly as the enum member.
        /// </summary>
        private static List<KeyValuePair<string, string>> _contentTypeToDescriptionMap =
                            new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Unknown", "An unknown X.509 certificate."),
                new KeyValuePair<string, string>("Cert", "A single X.509 certificate."),
                new KeyValuePair<string, string>("SerializedCert", "A single serialized X.509 certificate."),
                new KeyValuePair<string, string>("Pkcs12", "A PKCS #12–formatted certificate.  The Pkcs12 value is identical to the Pfx value."),
                new KeyValuePair<string, string>("Pfx", "A PFX-formatted certificate.  The Pfx value is identical to the Pkcs12 value."),
                new KeyValuePair<string, string>("SerializedStore", "A serialized store."),
                new KeyValuePair<string, string>("Pkcs7", "A PKCS #7–formatted certificate."),
                new KeyValuePair<string, string>("Authenticode", "An Authenticode X.509 certificate.")
            };

        /// <summary>
        /// The same textual-order rule as _mapList applies: this field must stay below
        /// _contentTypeToDescriptionMap.
        /// </summary>
        private static Dictionary<Type, List<KeyValuePair<string, string>>> _stringList =
                        new Dictionary<Type, List<KeyValuePair<string, string>>>()
            {
                {typeof(X509ContentType), _contentTypeToDescriptionMap},
            };
        #endregion
    }
}
