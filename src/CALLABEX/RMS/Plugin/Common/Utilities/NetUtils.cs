/*
 * Checks that a set of strings are all absolute HTTP or HTTPS URIs, and builds the credential
 * strings for Basic and Digest HTTP authentication. The Basic helper Base64-encodes
 * "user:password". The Digest helper chains three MD5 hashes into the response value. The methods
 * share no state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace CALLABEX.RMS.Plugin.Common.Utilities
{
	public class NetUtils
	{
		public enum WebAuthenticationMethod { Basic, Digest }

		/// <param name="candidateUris">HTTP URIs packaged as "scheme://fqdn:port/path"</param>
		/// <returns>
		/// False if argument is null or empty, or contains anything but 
		/// syntactically correct HTTP/HTTPS URIs
		/// </returns>
		public static bool ValidateHttpUris(string[] candidateUris)
		{
			try
			{
				// complete argument validation
				if (candidateUris == null || candidateUris.Length == 0)
					return false;
				// A single null entry rejects the whole array before any parsing.
				if (!Array.TrueForAll(candidateUris, delegate(string s) { return (null != s); }))
					return false;

				// parse
				List<Uri> parsedUris = new List<Uri>(candidateUris.Length);
				Uri u;
				foreach (string s in candidateUris)
				{
					// Relative strings such as "/index" fail here, and the first failure returns
					// false without checking the rest.
					if (!Uri.TryCreate(s, UriKind.Absolute, out u))
						return false;
					parsedUris.Add(u);
				}

				// final test
				if (!parsedUris.TrueForAll(delegate(Uri p) { return (null != p); }))
					return false;

				return parsedUris.TrueForAll(delegate(Uri p) { return ((p.Scheme == "http") || (p.Scheme == "https")); });
			}
			catch (Exception x)
			{
				// Any exception is reported and turned into a false result.
				DebugUtils.ShowExceptionAssert(x);
				return false;
			}
		}

		public static string GetBasicAuthorizationString(string userName, string password)
		{
			// For "a" and "b", "a:b" encodes to "YTpi". The result carries no "Basic " prefix.
			return Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", userName, password)));
		}

		public static string GetDigestAuthorizationString(string userName, string password, string requestMethod, string docPathUri, int nonceCount, string clientNonce, string realm, string nonce, string qop)
		{
			byte[] bytes;

			// One MD5 instance serves all three hashes, since ComputeHash starts fresh on each
			// call.
			MD5 md5 = MD5.Create();
			ASCIIEncoding encoding = new ASCIIEncoding();
			string[] digestStrings = new string[3];

			digestStrings[0] = String.Format("{0}:{1}:{2}", userName, realm, password);
			bytes = md5.ComputeHash(encoding.GetBytes(digestStrings[0]));
			digestStrings[0] = StringUtils.BytesToHexString(bytes, 16); // HA1

			digestStrings[1] = String.Format("{0}:{1}", requestMethod, docPathUri);
			bytes = md5.ComputeHash(encoding.GetBytes(digestStrings[1]));
			digestStrings[1] = StringUtils.BytesToHexString(bytes, 16); // HA2

			// nonceCount goes in as the eight-digit hex form the HTTP digest scheme expects, so 1
			// gives "00000001".
			digestStrings[2] = String.Format("{0}:{1}:{2}:{3}:{4}:{5}", digestStrings[0], nonce, nonceCount.ToString("x8"), clientNonce, qop, digestStrings[1]);
			bytes = md5.ComputeHash(encoding.GetBytes(digestStrings[2]));
			// The final hash covers HA1, nonce, count, client nonce, qop and HA2 in that order.
			// Reordering changes the value the server compares.
			digestStrings[2] = StringUtils.BytesToHexString(bytes, 16); // response

			return digestStrings[2];
		}
	}
}
