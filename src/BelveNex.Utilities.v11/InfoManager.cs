/*
 * Static helpers that report facts about the host and process: the settings folder, the base
 * folder, a fixed minimum date of 1900 UTC, an IPv4 address and a certificate from a store. The
 * helpers keep no shared state. When GetCertificate finds no match, it logs the miss through
 * StringManager and returns null instead of throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace BelveNex.Utilities.v11
{
    public static class InfoManager
    {
        #region Properties

        /// <summary>
        /// The folder that holds the server's configuration files: the folder of the settings file.
        /// </summary>
        public static string ServerDatabaseFolder
        {
            get { return Path.GetDirectoryName(Path.GetFullPath(InfoManagerConstants.SERVER_CONFIG_PATH)); }
        }

        #endregion

        #region Methods

        public static string GetExePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public static DateTime GetMinDateTime()
        {
            return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        }

        public static string GetLocalIPAddress()
        {
            // Returns the first IPv4 address the host name resolves to, in resolver order. IPv6
            // addresses are skipped, and if no IPv4 address is found the result is 127.0.0.1.
            foreach (IPAddress theAddress in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (theAddress.AddressFamily == AddressFamily.InterNetwork)
                    return theAddress.ToString();
            }
            return IPAddress.Loopback.ToString();
        }

        public static X509Certificate2 GetCertificate(StoreLocation Location, StoreName Name, X509FindType SearchType, string SearchValue, string EventLogSourceName)
        {
            X509Store theStore = new X509Store(Name, Location);
            try
            {
                theStore.Open(OpenFlags.ReadOnly);
                // Passing false for validOnly also matches expired or untrusted certificates. When
                // several certificates match, the first in the collection is returned.
                X509Certificate2Collection theCertificates = theStore.Certificates.Find(SearchType, SearchValue, false);
                if (theCertificates.Count == 0)
                {
                    string message = string.Format("No certificate found in {0}/{1} by {2} '{3}'", Location, Name, SearchType, SearchValue);
                    StringManager.GuardedWriteToEventLog(EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);
                    return null;
                }
                return theCertificates[0];
            }
            finally
            {
                // The store is closed on every path, including the null return and any exception
                // thrown by Open or Find.
                theStore.Close();
            }
        }

        #endregion
    }
}
