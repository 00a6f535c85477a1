/*
 * Builds and runs the WCF hosts that publish the communication bridge service object. The required
 * order is: assign ServiceInstance, call Init to create a net.tcp host and a basic HTTP host
 * around that same object, then Open, and finally Close. Init reads the ports set in the
 * constructor and the security and certificate fields held in the base class, so those must be in
 * place first.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Xml;
using BelveNex.Utilities.v11;
using System.Diagnostics;
using BelveNex.Constructs.v11;
using System.ServiceModel.Description;
using BelveNex.Communications.Server;

namespace BelveNex.BPAServer
{
    public class CommunicationBridgeWCFServiceHost : BPAWCFServerHostBase
    {
        #region Constants

        private const bool TCP_SERVICEHOST_ENABLED = true;
        private const bool HTTP_SERVICEHOST_ENABLED = false;
        /// <summary>
        /// Added to the TCP port when security is on: 9710 + 15 = 9725 for the secured endpoint.
        /// </summary>
        private const int SSL_OFFSET = 15;
        /// <summary>
        /// 100 × 1024 × 1024 = 104,857,600 bytes, used for the string content quota.
        /// </summary>
        private const int MAXRECEIVEDMESSAGESIZE_MEGABYTES = 100;

        #endregion Constants

        #region Members

        /// <summary>
        /// Passed to both hosts, so every TCP and HTTP client talks to this one object. It has to
        /// be assigned before Init.
        /// </summary>
        private CommunicationBridgeWCFService m_ServiceInstance = null;
        private string m_EventLogSourceName = BelvenexConstants.BPA_EXECUTIONSERVER_NAME;

        #endregion Members

        #region Properties

        public CommunicationBridgeWCFService ServiceInstance { set { m_ServiceInstance = value; } }
        /// <summary>
        /// Reports Faulted before Init has created the TCP host. The HTTP host's state is not
        /// reflected here.
        /// </summary>
        public CommunicationState HostState { get { return m_TCPServiceHost != null ? m_TCPServiceHost.State : CommunicationState.Faulted; } }

        #endregion Properties

        #region Construction

        public CommunicationBridgeWCFServiceHost()
        {
            m_TCPServicePort = 9710;
            m_HTTPServicePort = 9711;
        }

        #endregion Construction

        #region Methods

        public void Init()
        {
            try
            {
                // ORs TLS 1.0 through 1.3 into the process-wide setting and keeps any protocols
                // already enabled. This affects outgoing connections made through
                // ServicePointManager-based classes anywhere in the process.
                ServicePointManager.SecurityProtocol |= (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13);

                XmlDictionaryReaderQuotas QuotasForReadingElements = new XmlDictionaryReaderQuotas();
                QuotasForReadingElements.MaxStringContentLength = MAXRECEIVEDMESSAGESIZE_MEGABYTES * 1024 * 1024;

                //========================setup tcp/ip service===============================================
                //smart client communication port
                string BaseTCPAddress = string.Empty;
                if (m_UseSecurity == false)
                    BaseTCPAddress = string.Format("net.tcp://{0}:{1}/BPAServer/CommBridge/", "localhost", m_TCPServicePort);
                else
                    BaseTCPAddress = string.Format("net.tcp://{0}:{1}/BPAServer/CommBridge/", "localhost", m_TCPServicePort + SSL_OFFSET);

                Uri BaseTCPUri = new Uri(BaseTCPAddress);

                string BoundToMessage = string.Format("Service is bound to:    {0}", BaseTCPAddress);
                // Logs the chosen address before the host is built, so the entry appears even if
                // later setup throws.
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName, BoundToMessage, EventLogEntryType.Information);

                m_TCPServiceHost = new ServiceHost(m_ServiceInstance, new Uri[] { BaseTCPUri });
                NetTcpBinding tcp = new NetTcpBinding();
                tcp.MaxReceivedMessageSize = MAXRECEIVEDMESSAGESIZE_MEGABYTES * 1024 * 1024;
                // The constructor takes days, hours, minutes, seconds and milliseconds, so an idle
                // session may stay open for 24 days.
                tcp.ReceiveTimeout = new TimeSpan(24, 0, 0, 0, 0);
                tcp.ReaderQuotas = QuotasForReadingElements;
                tcp.MaxBufferPoolSize = int.MaxValue;
                tcp.MaxBufferSize = int.MaxValue;
                tcp.MaxConnections = int.MaxValue;
                tcp.MaxReceivedMessageSize = int.MaxValue;
                tcp.PortSharingEnabled = false;
                tcp.TransactionFlow = false;
                tcp.ListenBacklog = int.MaxValue;

                if (m_UseSecurity == false)
                {
                    //set to insecure and none
                    tcp.Security.Mode = SecurityMode.None;
                    tcp.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
                }
                else
                {
                    //set to secure and none
                    tcp.Security.Mode = SecurityMode.Transport;
                    tcp.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
                }

                // DO NOT set this to false
                if (tcp.ReliableSession != null)
                    tcp.ReliableSession.Enabled = true;

                m_TCPServiceHost.AddServiceEndpoint(typeof(ICommunicationBridgeTCPServiceContract), tcp, string.Empty);

                //only enable the certificate on the tcp version
                if (m_UseSecurity)
                {
                    // With transport security and no client credential type, only the server
                    // proves its identity, using this certificate.
                    m_TCPServiceHost.Credentials.ServiceCertificate.Certificate = InfoManager.GetCertificate(m_CertStoreLocation, m_CertStoreName, m_CertSearchType
                                                                                    , m_CertSearchValue, m_EventLogSourceName);
                }

                // Raises MaxItemsInObjectGraph on any behavior that exposes that property, found
                // by reflection. A failure on one behavior is ignored so the rest are still
                // updated.
                foreach (var behavior in m_TCPServiceHost.Description.Behaviors)
                {
                    try
                    {
                        var propertyInfo = behavior.GetType().GetProperty("MaxItemsInObjectGraph");
                        if (propertyInfo != null)
                            propertyInfo.SetValue(behavior, Int32.MaxValue, null);
                    }
                    catch { }
                }

                // throttle settings
                ServiceThrottlingBehavior throttle = m_TCPServiceHost.Description.Behaviors.Find<ServiceThrottlingBehavior>();
                // Reuses an existing throttling behavior if one is already described, otherwise
                // adds one, so the limits below apply to a single instance.
                if (throttle == null)
                {
                    throttle = new ServiceThrottlingBehavior();
                    m_TCPServiceHost.Description.Behaviors.Add(throttle);
                }

                throttle.MaxConcurrentSessions = 2000;
                throttle.MaxConcurrentInstances = 2000;
                throttle.MaxConcurrentCalls = 1000;

                // smart client and web console communication port
                string BaseHTTPAddress = "0.0.0.0";
                int HTTP_PORT = m_HTTPServicePort + 1000;
                string BaseHTTPAddressString = string.Format("http://{0}:{1}/BPAServer/CommBridge", BaseHTTPAddress, HTTP_PORT);
                Uri BaseHTTPAddressUri = new Uri(BaseHTTPAddressString);

                // Default binding: none of the quotas, security or reliable session settings from
                // the TCP setup apply to the HTTP host.
                BasicHttpBinding http = new BasicHttpBinding();
                m_HTTPServiceHost = new ServiceHost(m_ServiceInstance, new Uri[] { BaseHTTPAddressUri });
                m_HTTPServiceHost.AddServiceEndpoint(typeof(ICommunicationBridgeHTTPServiceContract), http, string.Empty);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens TCP first; if that throws, the HTTP host is not opened. A host that is still null
        /// is skipped, so a call before Init does nothing.
        /// </summary>
        public void Open()
        {
            if (m_TCPServiceHost != null)
                m_TCPServiceHost.Open();

            if (m_HTTPServiceHost != null)
                m_HTTPServiceHost.Open();
        }

        /// <summary>
        /// Closes in the same order; an exception while closing the TCP host leaves the HTTP host
        /// open.
        /// </summary>
        public void Close()
        {
            if (m_TCPServiceHost != null)
                m_TCPServiceHost.Close();

            if (m_HTTPServiceHost != null)
                m_HTTPServiceHost.Close();
        }

        #endregion Methods
    }
}
