/*
 * Holds, for derived WCF hosts, a TCP and an HTTP ServiceHost with their ports and the certificate
 * lookup settings. The certificate is found in the given store location and store by the search
 * type and value. The defaults are security off, the local machine's My store, and search by
 * subject name with an empty value.
 */
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;

namespace BelveNex.Communications.Server
{
    /// <summary>
    /// Base of the WCF service hosts: the TCP and HTTP hosts, their ports and the certificate settings.
    /// </summary>
    public class BPAWCFServerHostBase
    {
        #region Members

        protected ServiceHost m_TCPServiceHost = null;
        protected ServiceHost m_HTTPServiceHost = null;
        protected int m_TCPServicePort;
        protected int m_HTTPServicePort;
        protected bool m_UseSecurity = false;
        protected StoreLocation m_CertStoreLocation = StoreLocation.LocalMachine;
        protected StoreName m_CertStoreName = StoreName.My;
        protected X509FindType m_CertSearchType = X509FindType.FindBySubjectName;
        protected string m_CertSearchValue = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// These properties are write-only: callers set the values, and only derived classes can
        /// read the fields back.
        /// </summary>
        public int TCPServicePort { set { m_TCPServicePort = value; } }
        public int HTTPServicePort { set { m_HTTPServicePort = value; } }
        public bool UseSecurity { set { m_UseSecurity = value; } }
        public StoreLocation CertStoreLocation { set { m_CertStoreLocation = value; } }
        public StoreName CertStoreName { set { m_CertStoreName = value; } }
        public X509FindType CertSearchType { set { m_CertSearchType = value; } }
        public string CertSearchValue { set { m_CertSearchValue = value; } }

        #endregion
    }
}
