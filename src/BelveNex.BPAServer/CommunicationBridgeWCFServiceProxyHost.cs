using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;
using System.ServiceModel.Channels;
using System.Threading;

using BelveNex.Constructs.v11;
using BelveNex.Utilities.v11;
using BelveNex.Messages.WCF;
using BelveNex.BPAServer.Communications;
using BelveNexHub.Agent.WPF.MessageHandlers;

namespace BelveNex.BPAServer
{
    //-------------------------------------------------------------//
	/// <summary>
	/// Host interface encapsulating the internal WCF service proxy.
	/// </summary>
    //-------------------------------------------------------------//
	//Total service proxy state control and endpoint definition (for external endpoint configuration)
	//Command routing
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	public class CommunicationBridgeWCFServiceProxyHost : ICommunicationBridgeTCPServiceContractCallback
	{
		#region MEMBERS

		//connection duration is 55 minutes in milliseconds
		private const int FIFTYFIVE_MINUTES = 3300000;

		//max received message size is 100MB
		private const int MAXRECEIVEDMESSAGESIZE_MEGABYTES = 100;

		//add a 15-offset for secure communications
		private const int SSL_OFFSET = 15;

		//final send timeout (after Open procedure)
		private const int FINAL_SEND_TIMEOUT = 60;

		//initial send timeout
		private int INITIAL_SEND_TIMEOUT = 30;
        private const int INITIAL_OPEN_TIMEOUT = 5;

		//service proxy
		private CommunicationBridgeTCPServiceContractClient m_ServiceProxy = null;

		//callback client
		private IManagementServer m_ClientImplementor = null;
		/// <summary>
		/// Target of callbacks from the service; while null, incoming callbacks are discarded. With
		/// ConcurrencyMode.Multiple and no synchronization context, callbacks may arrive on several
		/// threads at once, so the implementor must handle concurrent calls.
		/// </summary>
		public IManagementServer ClientImplementor
		{
			set  { m_ClientImplementor = value; }
		}

		//host
		private string m_Host;
		/// <summary>
		/// Read only when opening, so set it before Open(). Open() may replace it with the other
		/// loopback name.
		/// </summary>
		public string Host
		{
			set {  m_Host = value; }
		}

		//port
		private int m_Port;
		/// <summary>
		/// Port of the unsecured endpoint; the secure endpoint is this value plus SSL_OFFSET.
		/// </summary>
		public int Port
		{
			set { m_Port = value; }
		}

        //Event log details.
        private string m_EventLogSourceName = BelvenexConstants.BPA_MANAGEMENTSERVER_NAME;

        //timer to ensure connection is held open (until long-term heartbeat is implemented for SignalR)
        private Timer m_ChannelKeepAliveTimer = null;
		#endregion
		#region PROPERTIES

		//--------------------//
		/// <summary>
		/// Gets ProxyState
		/// </summary>
        //--------------------//
		public CommunicationState ProxyState
		{
			get
			{
				// With no proxy the state reads Faulted, so a caller cannot tell "never opened or
				// already closed" from a faulted channel. A faulted proxy needs Close() before
				// Open() will do anything.
				CommunicationState State = CommunicationState.Faulted;

				if (m_ServiceProxy != null)
					State = m_ServiceProxy.State;

				return State;
			}			
		}
		#endregion

		#region CONSTRUCTORS
		//-----------------------------------------------------------//
		/// <summary>
		/// Parameterless constructor creates a ServiceProxyHost (BPA Server).
		/// </summary>
        //-----------------------------------------------------------//
		public CommunicationBridgeWCFServiceProxyHost()
		{
            //enable attempts to open TLS 1.0 through TLS 1.3 connections.
            System.Net.ServicePointManager.SecurityProtocol |=  System.Net.SecurityProtocolType.Tls13
                                                                | System.Net.SecurityProtocolType.Tls12
                                                                | System.Net.SecurityProtocolType.Tls11
                                                                | System.Net.SecurityProtocolType.Tls;
		}

        //-----------------------------------------------------------//
		/// <summary>
		/// Destructor forces the service Proxy to close.  Client thread calling is assumed.
		/// </summary>
        //-----------------------------------------------------------//
		~CommunicationBridgeWCFServiceProxyHost()
		{
			try
			{
                // A null proxy throws NullReferenceException here, and the catch swallows it like
                // any close failure. An exception escaping a finalizer would end the process. This
                // runs on the finalizer thread, so a graceful Close may hold that thread until the
                // close timeout.
                m_ServiceProxy.Close();
			}
			catch(Exception) { }
		}
		#endregion

		#region OPEN, OPEN WITH CERT, CLOSE
        //-----------------------------------------------------------//
		/// <summary>
        /// Opens a TCP connection to an existing service with our without a certificate.
		/// </summary>
        //-----------------------------------------------------------//
		public void Open()
		{
            // An existing proxy in any state, including Faulted, makes Open() a no-op. Call
            // Close() first to reconnect. Close() and the failed-probe branches are what reset the
            // field to null.
            if (m_ServiceProxy != null)
                return;

			try
			{
				// The unsecured endpoint on Port is always tried first. The secure endpoint on
				// Port + SSL_OFFSET is tried only if the first attempt throws. If every secure
				// attempt also fails, the exception rethrown is the one from this first, unsecured
				// attempt.
				OpenWithoutSecurity();
			}
			catch (Exception e)
			{
				// Despite its name, this flag is set for any host, loopback or not, once a secure
				// open succeeds.
				bool OpenWithLocalhostSuccessful = false;
				List<string> Hostnames = new List<string>();

				// Host must be set before Open(). With a null m_Host, ToLower throws
				// NullReferenceException from inside this catch. Only a loopback host gets a
				// second candidate name; any other host is tried once on the secure port.
				if (m_Host == "127.0.0.1" || m_Host.ToLower() == "localhost")
				{
					Hostnames.Add("127.0.0.1");
					Hostnames.Add("localhost");
				}
				else
				{
					Hostnames.Add(m_Host);
				}

				//try both hostnames in hopes of successful attempting a connection without WinHTTP Issues
				while (Hostnames.Count > 0)
				{
					m_Host = Hostnames[0];
					try
					{					
						OpenWithSecurity();

						OpenWithLocalhostSuccessful = true;

						Hostnames.Clear();
					}
					catch (Exception)
					{
						Hostnames.RemoveAt(0);
					}					
				}

				//check if an exception should be raised
				if (!OpenWithLocalhostSuccessful)
					throw e;
			}
		}

		public void OpenWithoutSecurity()
		{
			//assemble service proxy end point
			string NetTcpEndPoint = string.Format("net.tcp://{0}:{1}/BPAServer/CommBridge/", m_Host, m_Port);
			EndpointAddress EndPoint = new EndpointAddress(NetTcpEndPoint);

			//get the binding
			NetTcpBinding Binding = GetNetTcpBinding();

			// The unsecured endpoint runs with no transport or message security. The protection
			// level is cleared along with the mode.
			Binding.Security.Mode = SecurityMode.None;
			Binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.None;

			//create instance context
			InstanceContext CallbackInstanceContext = new InstanceContext(this);

			//default to not using a behavior
			m_ServiceProxy = null;
			m_ServiceProxy = new CommunicationBridgeTCPServiceContractClient(CallbackInstanceContext, Binding, EndPoint);

			try
			{
				//prelim open before the channel was shut-down is a result of the security check at the close
				m_ServiceProxy.Open();
			}
			catch(EndpointNotFoundException e)
			{
				// The probe has failed, so it is closed and the field cleared. ProxyState then
				// reads Faulted and Open() can be called again. The rethrow lets Open() fall back
				// to the secure port. Close on a faulted channel throws, and the empty catch
				// absorbs that.
				try
				{
					m_ServiceProxy.Close();
				}
				catch(Exception) { }

				m_ServiceProxy = null;

				throw e;
			}
			catch(Exception e)
			{
				// Same cleanup as the EndpointNotFoundException branch, for any other open
				// failure.
				try
				{
					m_ServiceProxy.Close();
				}
				catch(Exception) { }

				m_ServiceProxy = null;

				throw e;
			}

			// Reaching this line means the probe opened within INITIAL_OPEN_TIMEOUT, so the
			// endpoint answered. The probe is discarded and a second proxy is built on the same
			// InstanceContext. That proxy picks up the longer send timeout and the proxy behavior.
			m_ServiceProxy.Abort(); // Close of a duplex channel waits out its CloseTimeout under Mono

			// The probe ran with a 30 s send timeout and the final proxy gets 60 s. OpenTimeout is
			// not touched, so the final Open also has only 5 s.
			Binding.SendTimeout = new TimeSpan(0, 0, FINAL_SEND_TIMEOUT);

			//create service proxy using lifespan parameters and security
			m_ServiceProxy = null;
			// From here the field holds the final proxy. If the Open below throws, the field keeps
			// this unopened proxy. A later Open() then returns at once until Close() clears it.
			m_ServiceProxy = new CommunicationBridgeTCPServiceContractClient(CallbackInstanceContext, Binding, EndPoint);
			
			SetProxyBehavior(m_ServiceProxy);

			//reopen the endpoint
			m_ServiceProxy.Open();
		}

		private void OpenWithSecurity()
		{
            //assemble service proxy end point
            string NetTcpEndPoint = string.Format("net.tcp://{0}:{1}/BPAServer/CommBridge/", m_Host, (m_Port + SSL_OFFSET));
            EndpointAddress EndPoint = new EndpointAddress(NetTcpEndPoint);

            //get the binding
            NetTcpBinding Binding = GetNetTcpBinding();

            // Transport security with no client credential: the client authenticates the service
            // by its certificate but presents none itself.
            Binding.Security.Mode = SecurityMode.Transport;
            Binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;

            //create instance context
            InstanceContext CallbackInstanceContext = new InstanceContext(this);

            //default to not using a behavior
            m_ServiceProxy = null;
            m_ServiceProxy = new CommunicationBridgeTCPServiceContractClient(CallbackInstanceContext, Binding, EndPoint);

			// Unlike the unsecured path, the probe proxy here also gets ChainTrust validation and
			// the raised object graph limit.
			SetProxyBehavior(m_ServiceProxy);

			// This assigns a process-wide callback and replaces any earlier one. It therefore
			// applies to every connection in the process that consults ServicePointManager, not
			// only this proxy, and it is reassigned on each secure attempt. A certificate is
			// accepted only when no SSL policy error was reported.
			System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

			try
			{
				//preliminary open before the channel was shut-down is a result of the security check at the close
				m_ServiceProxy.Open();
			}
			catch (EndpointNotFoundException e)
			{
				// Same cleanup as the unsecured path. The rethrow moves Open() on to the next
				// candidate hostname.
				try
				{
					m_ServiceProxy.Close();
				}
				catch (Exception) { }

				m_ServiceProxy = null;

				throw e;
			}
			catch (Exception e)
			{
				try
				{
					m_ServiceProxy.Close();
				}
				catch (Exception) { }

				m_ServiceProxy = null;

				throw e;
			}

			m_ServiceProxy.Abort(); // Close of a duplex channel waits out its CloseTimeout under Mono

			Binding.SendTimeout = new TimeSpan(0, 0, FINAL_SEND_TIMEOUT);

			//create service proxy using lifespan parameters and security
			m_ServiceProxy = null;
			// From here the field holds the final proxy. If the Open below throws and no other
			// hostname succeeds, the field keeps this proxy. The next Open() then returns early
			// until Close() clears it.
			m_ServiceProxy = new CommunicationBridgeTCPServiceContractClient(CallbackInstanceContext, Binding, EndPoint);

			SetProxyBehavior(m_ServiceProxy);

			//reopen the endpoint
			m_ServiceProxy.Open();
		}

		private void SetProxyBehavior(CommunicationBridgeTCPServiceContractClient Proxy)
		{
			// The service certificate must chain to a trusted root. This is set before Open
			// because the proxy reads its credentials and endpoint description when it opens.
			Proxy.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;

			foreach (OperationDescription OpDescription in Proxy.Endpoint.Contract.Operations)
			{
				// Operations without a DataContractSerializerOperationBehavior are left unchanged.
				DataContractSerializerOperationBehavior DataContractBehavior = OpDescription.Behaviors.Find<DataContractSerializerOperationBehavior>();

				if (DataContractBehavior != null)
				{
					// Lifts the serializer's object-count limit so large workflow or instance
					// lists are not rejected by count. The 100 MB message size quota still
					// applies.
					DataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
				}
			}
		}

        //-----------------------------------------------------------//
		/// <summary>
		/// Close
		/// </summary>
        //-----------------------------------------------------------//
		public void Close()
		{
			try
			{
				if (m_ServiceProxy != null)
                    m_ServiceProxy.Abort(); // Close of a duplex channel waits out its CloseTimeout under Mono

				// Clearing the field lets Open() build a new connection. Until then, every
				// synchronous wrapper below is skipped and every Async method is dropped.
				m_ServiceProxy = null;
			}
            catch (Exception e)
            {
                // Failures are handed to ExceptionManager rather than rethrown from here.
                ExceptionManager.HandleServerException(m_EventLogSourceName, e);
            }            
		}
		#endregion

		#region HELPERS
		//-----------------------------------------------------//
		/// <summary>
		/// Sets a new NetTcpBinding instance based on user-changeable parameters. 
		/// </summary>
        //-----------------------------------------------------//
		private NetTcpBinding GetNetTcpBinding()
		{
			//create custom dictionary quotas to support max message size
			XmlDictionaryReaderQuotas DictionaryQuotas = new XmlDictionaryReaderQuotas();
			// 104,857,600 characters, matching MaxReceivedMessageSize so one string may fill a
			// whole message.
			DictionaryQuotas.MaxStringContentLength = MAXRECEIVEDMESSAGESIZE_MEGABYTES * 1024 * 1024; //100MB
			DictionaryQuotas.MaxArrayLength = int.MaxValue;
			DictionaryQuotas.MaxDepth = int.MaxValue;

			//create service binding
			NetTcpBinding Binding = new NetTcpBinding();
			// 100 * 1024 * 1024 = 104,857,600 bytes. This is a constant int expression, so a
			// MAXRECEIVEDMESSAGESIZE_MEGABYTES above 2047 fails to compile as an overflow.
			Binding.MaxReceivedMessageSize = MAXRECEIVEDMESSAGESIZE_MEGABYTES * 1024 * 1024;
			// The five-argument TimeSpan constructor takes days first, so this is 24 days, not 24
			// hours. On a sessionful channel such as this one, ReceiveTimeout limits how long the
			// channel may go without receiving.
			Binding.ReceiveTimeout = new TimeSpan(24, 0, 0, 0, 0);
			Binding.ReaderQuotas = DictionaryQuotas;

			//intentionally set a very short timeout initially to detect clients that are actually present
			Binding.OpenTimeout = new TimeSpan(0, 0, INITIAL_OPEN_TIMEOUT);
			// 30 s, used only by the probe proxy. Both open paths raise it to FINAL_SEND_TIMEOUT
			// before building the final proxy.
			Binding.SendTimeout = new TimeSpan(0, 0, INITIAL_SEND_TIMEOUT);

			// When present, the reliable session is turned on, giving ordered delivery with
			// retries on the session.
			if (Binding.ReliableSession != null)
				Binding.ReliableSession.Enabled = true;

			//default security to transport level when hosting clients - they can enable encryption as needed.
			Binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
			// These set credential types only. Each caller sets Security.Mode after this returns:
			// None for the unsecured endpoint, Transport for the secure one.
			Binding.Security.Message.ClientCredentialType = MessageCredentialType.None;

			return Binding;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Sometimes the WCF Async call made by the client centers on a thread that is synchronously called in real time.  To get around the 
		/// problem of a job getting locked because a client is unfortunately not responding, we will set the thread being worked with a distinct 
		/// thread.  
        /// </summary>
        //-----------------------------------------------------------//
		private void SetAsyncResponseThreadName()
		{
			//mapping is not place on asynchronous threads and on some cases clients are holding sync timeouts up
			//if threads are encountered unexpectedly check the thread's programmatic identity against this generated one
			if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
				Thread.CurrentThread.Name = "WCF Comm Bridge Async Response Thread";
		}

        //-----------------------------------------------------------//
		/// <summary>
		/// Hook for resetting the keep-alive timer of the connection;
		/// currently performs no work.
        /// </summary>
        //-----------------------------------------------------------//
		private void ResetKeepAliveTimer()
		{
		}

        //-----------------------------------------------------------//
		/// <summary>
        /// This method is invoked when the keep-alive timer runs.
		/// </summary>
        //-----------------------------------------------------------//
		private void HandleChannelKeepAliveTimer(object parameters)
		{
			//this simple API call will reset the lifespan of the channel (without a very large message cost)
			if (m_ServiceProxy != null)
				m_ServiceProxy.RetrieveExecutionServerStatusRequested();
		}
		#endregion

		#region METHODS
        //-----------------------------------------------------------//
		/// <summary>
		/// Makes the InitConnection WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void InitConnection()
		{
			// Every synchronous wrapper follows this pattern. With no proxy, the call is skipped
			// without error and the default shown is returned. Exceptions from a present proxy
			// reach the caller. ResetKeepAliveTimer currently does nothing.
			if (m_ServiceProxy != null)
				m_ServiceProxy.InitConnection();

			ResetKeepAliveTimer();
		}
        
		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the WorkflowsModified WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void WorkflowsModified(List<WorkFlowConstruct> theWorkflows)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.WorkflowsModified(theWorkflows);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the ExecutionServerPropertiesModified WCF service call against this.ServiceProxy.
		/// </summary>
		//-----------------------------------------------------------//
		public void ExecutionServerPropertiesModified(ExecutionServerPropertiesConstruct theExecutionServerProperties, ServerPropertiesConstruct theServerProperties)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.ExecutionServerPropertiesModified(theExecutionServerProperties, theServerProperties);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the AgentPropertiesModified WCF service call against this.ServiceProxy.
		/// </summary>
		//-----------------------------------------------------------//
		public void AgentPropertiesModified(AgentPropertiesConstruct theAgentProperties)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.AgentPropertiesModified(theAgentProperties);

			ResetKeepAliveTimer();
		}

        //-----------------------------------------------------------//
		/// <summary>
		/// Makes the GetExecutionServerPropertiesRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public ExecutionServerPropertiesConstruct GetExecutionServerPropertiesRequested()
		{
			// Returns null when not connected.
			ExecutionServerPropertiesConstruct theExecutionServerProperties = null;

			if (m_ServiceProxy != null)
				theExecutionServerProperties = m_ServiceProxy.GetExecutionServerPropertiesRequested();

			return theExecutionServerProperties;
		}

        //-----------------------------------------------------------//
        /// <summary>
        /// Makes the RetrieveExecutionServerStatusRequested WCF service call against this.ServiceProxy.
        /// </summary>
        //-----------------------------------------------------------//
		public bool RetrieveExecutionServerStatusRequested()
		{
			// Returns false both when not connected and when the server reports it is down.
			bool bIsServerUp = false;

			if (m_ServiceProxy != null)
				bIsServerUp = m_ServiceProxy.RetrieveExecutionServerStatusRequested();

			ResetKeepAliveTimer();

			return bIsServerUp;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the GetConnectedAgentInfoListRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public List<ConnectionInformation> GetConnectedAgentInfoListRequested()
		{
			// The array from the proxy is copied into a new list, which stays empty when not
			// connected.
			List<ConnectionInformation> connectedAgentsList = new List<ConnectionInformation>();

			if (m_ServiceProxy != null)
			{
				ConnectionInformation[] ConnectedAgents = m_ServiceProxy.GetConnectedAgentInfoListRequested();

				for (int i = 0; i < ConnectedAgents.Length; i++)
					connectedAgentsList.Add(ConnectedAgents[i]);
			}

			ResetKeepAliveTimer();

			return connectedAgentsList;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the GetTriggersAssignedToAgentRequested WCF service call against this.ServiceProxy.
		/// </summary>		
        //-----------------------------------------------------------//
		public List<TriggerConstruct> GetTriggersAssignedToAgentRequested(string AgentID)
		{
			// An empty list when not connected; otherwise the list the proxy returns replaces it.
			List<TriggerConstruct> AgentTriggers = new List<TriggerConstruct>();

			if (m_ServiceProxy != null)
				AgentTriggers = m_ServiceProxy.GetTriggersAssignedToAgentRequested(AgentID);

			ResetKeepAliveTimer();

			return AgentTriggers;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the GetInstancesRunningOnAgentRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public List<InstanceConstruct> GetInstancesRunningOnAgentRequested(string AgentID)
		{
			// An empty list when not connected; otherwise the list the proxy returns replaces it.
			List<InstanceConstruct> RunningInstances = new List<InstanceConstruct>();

			if (m_ServiceProxy != null)
				RunningInstances = m_ServiceProxy.GetInstancesRunningOnAgentRequested(AgentID);

			ResetKeepAliveTimer();

			return RunningInstances;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the RunningWorkflowInstancesRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public List<RunningWorkflowItemInstanceInfo> RunningWorkflowInstancesRequested()
		{
			List<RunningWorkflowItemInstanceInfo> runningWorkflows = new List<RunningWorkflowItemInstanceInfo>();

			if (m_ServiceProxy != null)
			{
				RunningWorkflowItemInstanceInfo[] CurrentRunningWorkflows = m_ServiceProxy.RunningWorkflowInstancesRequested();

				for (int i = 0; i < CurrentRunningWorkflows.Length; i++)
					runningWorkflows.Add(CurrentRunningWorkflows[i]);
			}

			ResetKeepAliveTimer();

			return runningWorkflows;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the RunningTaskInstancesRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public List<RunningWorkflowItemInstanceInfo> RunningTaskInstancesRequested()
		{
			List<RunningWorkflowItemInstanceInfo> runningTaskInstances = new List<RunningWorkflowItemInstanceInfo>();

			if (m_ServiceProxy != null)
			{
				RunningWorkflowItemInstanceInfo[] CurrentRunningTaskInstances = m_ServiceProxy.RunningTaskInstancesRequested();

				for (int i = 0; i < CurrentRunningTaskInstances.Length; i++)
					runningTaskInstances.Add(CurrentRunningTaskInstances[i]);
			}

			ResetKeepAliveTimer();

			return runningTaskInstances;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the RunningProcessInstancesRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public List<RunningWorkflowItemInstanceInfo> RunningProcessInstancesRequested()
		{
			List<RunningWorkflowItemInstanceInfo> runningProcessInstances = new List<RunningWorkflowItemInstanceInfo>();

			if (m_ServiceProxy != null)
			{
				RunningWorkflowItemInstanceInfo[] CurrentRunningProcessInstances = m_ServiceProxy.RunningProcessInstancesRequested();

				for (int i = 0; i < CurrentRunningProcessInstances.Length; i++)
					runningProcessInstances.Add(CurrentRunningProcessInstances[i]);
			}

			ResetKeepAliveTimer();

			return runningProcessInstances;
		}
		
		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the SetSystemTriggersForAllWorkFlowsRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void SetSystemTriggersForAllWorkFlowsRequested()
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.SetSystemTriggersForAllWorkFlowsRequested();

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the SendAgentsTriggerAssignments WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void SendAgentsTriggerAssignmentsRequested()
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.SendAgentsTriggerAssignmentsRequested();

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the RenameAgentRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public RenameConstructResponseMessage RenameAgentRequested(AgentConstruct theAgent, string CurrentUserID, string SenderConnectionID)
		{
			// Returns null when not connected.
			RenameConstructResponseMessage RenameResponse = null;

			if (m_ServiceProxy != null)
				RenameResponse = m_ServiceProxy.RenameAgentRequested(theAgent, CurrentUserID, SenderConnectionID);

			ResetKeepAliveTimer();

			return RenameResponse;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the UpgradeAgentRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void UpgradeAgentRequested(string AgentID, UserConstruct theUser)
		{
		    if (m_ServiceProxy != null)
				m_ServiceProxy.UpgradeAgentRequested(AgentID, theUser);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the StartWorkflowFromGUIRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public List<string> StartWorkflowFromGUIRequested(WorkFlowConstruct WorkFlow, Dictionary<string, List<WorkflowBreakpoint>> Breakpoints, List<string> StartingItemIDs, string ReportingConnectionID, bool ResumeFromFailure, string TransactionID, UserConstruct User, Dictionary<string, string> Variables = null)
		{
			// Returns null when not connected.
			List<string> ResultConnectionIDs = null;

			//Breakpoint lists are not serialized by WCF, they are serialized as arrays.  When sending Breakpoint List
			//dictionaries over the wire we need to convert them to an array of lists
			Dictionary<string, WorkflowBreakpoint[]> BreakpointArrayDictionary = new Dictionary<string, WorkflowBreakpoint[]>();

			// A null Breakpoints still sends an empty dictionary, never null. The conversion runs
			// even when there is no proxy.
			if(Breakpoints != null)
			{
				foreach (string ID in Breakpoints.Keys)
				{
					List<WorkflowBreakpoint> BreakpointsList = Breakpoints[ID];

					// For example, key "x" with a two-item list becomes key "x" with a two-element
					// array in the same order. A null list under any key throws
					// NullReferenceException.
					WorkflowBreakpoint[] BreakpointArray = BreakpointsList.ToArray();

					BreakpointArrayDictionary.Add(ID, BreakpointArray);
				}
			}

			if (m_ServiceProxy != null)
				ResultConnectionIDs = m_ServiceProxy.StartWorkflowFromGUIRequested(WorkFlow, BreakpointArrayDictionary, StartingItemIDs, ReportingConnectionID, ResumeFromFailure, TransactionID, User, Variables);

			ResetKeepAliveTimer();

			return ResultConnectionIDs;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the StopAllWorkflowInstancesRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void StopAllWorkflowInstancesRequested()
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.StopAllWorkflowInstancesRequested();

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the StopWorkflowInstanceRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void StopWorkflowInstanceRequested(string WorkflowInstanceID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.StopWorkflowInstanceRequested(WorkflowInstanceID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the StopWorkflowItemInstanceRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void StopWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.StopWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the StopTaskInstanceRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void StopTaskInstanceRequested(string TaskInstanceID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.StopTaskInstanceRequested(TaskInstanceID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the PauseWorkflowInstanceRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void PauseWorkflowInstanceRequested(string WorkflowInstanceID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.PauseWorkflowInstanceRequested(WorkflowInstanceID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the PauseWorkflowItemInstanceRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void PauseWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.PauseWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the ResumeWorkflowInstanceRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void ResumeWorkflowInstanceRequested(string WorkflowInstanceID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.ResumeWorkflowInstanceRequested(WorkflowInstanceID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the ResumeWorkflowItemInstanceRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void ResumeWorkflowItemInstanceRequested(string WorkflowInstanceID, string WorkflowItemInstanceID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.ResumeWorkflowItemInstanceRequested(WorkflowInstanceID, WorkflowItemInstanceID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the ResumeFailedWorkflowRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void ResumeFailedWorkflowRequested(string WorkflowID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.ResumeFailedWorkflowRequested(WorkflowID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the StepWorkflowItemRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void StepWorkflowItemRequested(string WorkflowInstanceID, string WorkflowItemID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.StepWorkflowItemRequested(WorkflowInstanceID, WorkflowItemID);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the AddWorkflowBreakpointRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void AddWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.AddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the RemoveWorkflowBreakpointRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void RemoveWorkflowBreakpointRequested(string WorkflowInstanceID, string WorkflowItemID)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.RemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID);

			ResetKeepAliveTimer();
		}
        
		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the QueryDoTablesExist WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void QueryDoTablesExist(DataStoreType CurrentDataStoreType, string CurrentConnectionString, ref bool CouldConnectToDatastore, ref bool DoTablesExist)
		{
			// With no proxy the ref arguments come back unchanged, so callers see the values they
			// passed in.
			if (m_ServiceProxy != null)
				m_ServiceProxy.QueryDoTablesExist(CurrentDataStoreType, CurrentConnectionString, ref CouldConnectToDatastore, ref DoTablesExist);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// MigrateFromPreviousToCurrentDataStoreRequested
		/// </summary>
        //-----------------------------------------------------------//
		public void MigrateFromPreviousToCurrentDataStoreRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString, DataStoreType PreviousDataStoreType, string PreviousConnectionString)
        {
            if (m_ServiceProxy != null)
                m_ServiceProxy.MigrateFromPreviousToCurrentDataStoreRequested(CurrentDataStoreType, CurrentConnectionString, PreviousDataStoreType, PreviousConnectionString);

            ResetKeepAliveTimer();
        }

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the TestDataStoreConnectionRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public bool TestDataStoreConnectionRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
		{
			// Returns false both when not connected and when the connection test fails.
			bool DataStoreConnectionTestResult = false;

			if (m_ServiceProxy != null)
				DataStoreConnectionTestResult = m_ServiceProxy.TestDataStoreConnectionRequested(CurrentDataStoreType, CurrentConnectionString);

			ResetKeepAliveTimer();

			return DataStoreConnectionTestResult;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the CreateDatabaseTablesRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public void CreateDatabaseTablesRequested(DataStoreType CurrentDataStoreType, string CurrentConnectionString)
		{
			if (m_ServiceProxy != null)
				m_ServiceProxy.CreateDatabaseTablesRequested(CurrentDataStoreType, CurrentConnectionString);

			ResetKeepAliveTimer();
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the GetExecutionServerMetricsRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public ExecutionServerMetrics GetExecutionServerMetricsRequested()
		{
			ExecutionServerMetrics ServerMetrics = null;

			if (m_ServiceProxy != null)
				ServerMetrics = m_ServiceProxy.GetExecutionServerMetricsRequested();

			ResetKeepAliveTimer();

			return ServerMetrics;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the GetAllAgentMetricsRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public List<AgentMetrics> GetAllAgentMetricsRequested()
		{
			// Returns null when not connected, unlike the list wrappers above, which return an
			// empty list.
			List<AgentMetrics> AgentMetrics = null;

			if (m_ServiceProxy != null)
				AgentMetrics = m_ServiceProxy.GetAllAgentMetricsRequested();

			ResetKeepAliveTimer();

			return AgentMetrics;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the ApplyLicenseKeyRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public ApplyLicenseKeyResponseMessage ApplyLicenseKeyRequested(ApplyLicenseKeyRequestMessage Request)
		{
			// Returns null when not connected.
			ApplyLicenseKeyResponseMessage ResponseMessage = null;
			
			if(m_ServiceProxy != null)
				ResponseMessage = m_ServiceProxy.ApplyLicenseKeyRequested(Request);

			ResetKeepAliveTimer();

			return ResponseMessage;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// Makes the GetLicenseKeyInfoRequested WCF service call against this.ServiceProxy.
		/// </summary>
        //-----------------------------------------------------------//
		public GetLicenseKeyInfoResponseMessage GetLicenseKeyInfoRequested(GetLicenseKeyInfoRequestMessage Request)
		{
            GetLicenseKeyInfoResponseMessage LicenseInfo = null;

			if(m_ServiceProxy != null)
                LicenseInfo = m_ServiceProxy.GetLicenseKeyInfoRequested(Request);

			ResetKeepAliveTimer();

			return LicenseInfo;
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// GetTrialLicenseKeyRequested
		/// </summary>
        //-----------------------------------------------------------//
		public GetTrialLicenseKeyResponseMessage GetTrialLicenseKeyRequested(GetTrialLicenseKeyRequestMessage Request)
        {
            GetTrialLicenseKeyResponseMessage TrialLicenseKey = null;

            if (m_ServiceProxy != null)
                TrialLicenseKey = m_ServiceProxy.GetTrialLicenseKeyRequested(Request);

            ResetKeepAliveTimer();

            return TrialLicenseKey;
        }

		//-----------------------------------------------------------//
		/// <summary>
		/// SendGeneralEventLoggedMessageRequested
		/// </summary>
        //-----------------------------------------------------------//
		public void SendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID)
		{
			if (m_ClientImplementor != null)
				m_ClientImplementor.SendGeneralEventLoggedMessageRequested(GeneralEvent, theEventType, ConnectionID);
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// SendExecutionEventLoggedMessageRequested		
		/// </summary>
        //-----------------------------------------------------------//
		public void SendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID)
		{
			if (m_ClientImplementor != null)
				m_ClientImplementor.SendExecutionEventLoggedMessageRequested(ItemInstanceInfo, ConnectionID);
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// SendMessageToAllClientsOfTypeRequested
		/// </summary>
        //-----------------------------------------------------------//
		public void SendMessageToAllClientsOfTypeRequested(QueryMessageQueueResponseMessage Message, ClientType AgentType)
		{
			if (m_ClientImplementor != null)
			{
				// Messages are forwarded one at a time in a fixed order by kind: metrics,
				// execution events, general events, variable changes, agent events, then license
				// changes. Within a kind, list order is kept. Each list must be non-null, because
				// foreach over null throws.
				foreach (NotifyOfMetricsReportedRequestMessage ReportedMessage in Message.NotifyOfMetricsReportedMessages)
					m_ClientImplementor.SendMessageToAllClientsOfTypeRequested(ReportedMessage, AgentType);

				foreach (NotifyOfExecutionEventLoggedRequestMessage Logged in Message.NotifyOfExecutionEventLoggedMessages)
					m_ClientImplementor.SendMessageToAllClientsOfTypeRequested(Logged, AgentType);

				foreach (NotifyOfGeneralEventLoggedRequestMessage Logged in Message.NotifyOfGeneralEventLoggedMessages)
					m_ClientImplementor.SendMessageToAllClientsOfTypeRequested(Logged, AgentType);

				foreach (NotifyOfVariablesChangedRequestMessage Changed in Message.NotifyOfVariablesChangedMessages)
					m_ClientImplementor.SendMessageToAllClientsOfTypeRequested(Changed, AgentType);

				foreach (NotifyOfAgentEventRequestMessage AgentEvent in Message.NotifyOfAgentEventMessages)
					m_ClientImplementor.SendMessageToAllClientsOfTypeRequested(AgentEvent, AgentType);

				foreach (NotifyOfLicenseChangedRequestMessage Changed in Message.NotifyOfLicenseChangedMessages)
					m_ClientImplementor.SendMessageToAllClientsOfTypeRequested(Changed, AgentType);
			}
		}


		//-----------------------------------------------------------//
		/// <summary>
		/// SendMessageToSpecificClientRequested
		/// </summary>
        //-----------------------------------------------------------//
		public void SendMessageToSpecificClientRequested(QueryMessageQueueResponseMessage Message, string SessionID)
		{
			if (m_ClientImplementor != null)
			{
				// Same order and rules as the all-clients variant, addressed to one SessionID.
				foreach (NotifyOfMetricsReportedRequestMessage ReportedMessage in Message.NotifyOfMetricsReportedMessages)
					m_ClientImplementor.SendMessageToSpecificClientRequested(ReportedMessage, SessionID);

				foreach (NotifyOfExecutionEventLoggedRequestMessage Logged in Message.NotifyOfExecutionEventLoggedMessages)
					m_ClientImplementor.SendMessageToSpecificClientRequested(Logged, SessionID);

				foreach (NotifyOfGeneralEventLoggedRequestMessage Logged in Message.NotifyOfGeneralEventLoggedMessages)
					m_ClientImplementor.SendMessageToSpecificClientRequested(Logged, SessionID);

				foreach (NotifyOfVariablesChangedRequestMessage Changed in Message.NotifyOfVariablesChangedMessages)
					m_ClientImplementor.SendMessageToSpecificClientRequested(Changed, SessionID);

				foreach (NotifyOfAgentEventRequestMessage AgentEvent in Message.NotifyOfAgentEventMessages)
					m_ClientImplementor.SendMessageToSpecificClientRequested(AgentEvent, SessionID);

				foreach (NotifyOfLicenseChangedRequestMessage Changed in Message.NotifyOfLicenseChangedMessages)
					m_ClientImplementor.SendMessageToSpecificClientRequested(Changed, SessionID);
			}
		}
		#endregion

		#region ASYNCHRONOUS METHODS
        //-----------------------------------------------------------//
		/// <summary>
		/// WorkflowsModifiedAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void WorkflowsModifiedAsync(List<WorkFlowConstruct> theWorkflows)
		{
			// The call starts only if the channel is Opened; otherwise it is dropped with no
			// exception and no callback. Completion runs in WorkflowsModifiedResponseAsync on a
			// thread of its own.
			if (m_ServiceProxy != null && m_ServiceProxy.State == CommunicationState.Opened)
				m_ServiceProxy.BeginWorkflowsModified(theWorkflows, WorkflowsModifiedResponseAsync, null);
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// AgentPropertiesModifiedAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void AgentPropertiesModifiedAsync(AgentPropertiesConstruct theAgentProperties)
		{
			// Same Opened check as WorkflowsModifiedAsync, as in each Async method below. A call
			// made while not Opened is silently lost.
			if (m_ServiceProxy != null && m_ServiceProxy.State == CommunicationState.Opened)
				m_ServiceProxy.BeginAgentPropertiesModified(theAgentProperties, AgentPropertiesModifiedResponseAsync, null);
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// SetSystemTriggersForAllWorkFlowsRequestedAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void SetSystemTriggersForAllWorkFlowsRequestedAsync()
		{
			if (m_ServiceProxy != null && m_ServiceProxy.State == CommunicationState.Opened)
				m_ServiceProxy.BeginSetSystemTriggersForAllWorkFlowsRequested(SetSystemTriggersForAllWorkFlowsResponseAsync, null);
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// SendAgentsTriggerAssignmentsRequestedAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void SendAgentsTriggerAssignmentsRequestedAsync()
		{
			if (m_ServiceProxy != null && m_ServiceProxy.State == CommunicationState.Opened)
				m_ServiceProxy.BeginSendAgentsTriggerAssignmentsRequested(SendAgentsTriggerAssignmentsResponseAsync, null);
		}
        
		//-----------------------------------------------------------//
		/// <summary>
		/// AddWorkflowBreakpointRequestedAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void AddWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID, BreakpointType Type)
		{
			if (m_ServiceProxy != null && m_ServiceProxy.State == CommunicationState.Opened)
				m_ServiceProxy.BeginAddWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, Type, AddWorkflowBreakpointResponseAsync, null);
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// RemoveWorkflowBreakpointRequestedAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void RemoveWorkflowBreakpointRequestedAsync(string WorkflowInstanceID, string WorkflowItemID)
		{
			if (m_ServiceProxy != null && m_ServiceProxy.State == CommunicationState.Opened)
				m_ServiceProxy.BeginRemoveWorkflowBreakpointRequested(WorkflowInstanceID, WorkflowItemID, RemoveWorkflowBreakpointResponseAsync, null);
		}

        //-----------------------------------------------------------//
		/// <summary>
		/// WorkflowsModifiedResponseAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void WorkflowsModifiedResponseAsync(IAsyncResult result)
		{	
			try
			{
				// End is called on whatever proxy the field holds when the callback runs, so it
				// must still be the instance that began the call. Only EndpointNotFoundException
				// is absorbed. Any other error from End escapes the callback, and the naming and
				// handle release below are skipped.
				m_ServiceProxy.EndWorkflowsModified(result);
				// Runs only after End succeeds, and names the thread only if it has no name yet.
				SetAsyncResponseThreadName();
				// Releases the wait handle now instead of leaving it to finalization.
				result.AsyncWaitHandle.Close();
			}
			catch (EndpointNotFoundException) { }
        }

		//-----------------------------------------------------------//
		/// <summary>
		/// AgentPropertiesModifiedResponseAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void AgentPropertiesModifiedResponseAsync(IAsyncResult result)
		{
			try
			{
				// Same End, name, then release sequence and the same exception rule as
				// WorkflowsModifiedResponseAsync.
				m_ServiceProxy.EndAgentPropertiesModified(result);
				SetAsyncResponseThreadName();
				result.AsyncWaitHandle.Close();
			}
			catch (EndpointNotFoundException) { }
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// SetSystemTriggersForAllWorkFlowsResponseAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void SetSystemTriggersForAllWorkFlowsResponseAsync(IAsyncResult result)
		{
			try
			{
				m_ServiceProxy.EndSetSystemTriggersForAllWorkFlowsRequested(result);
				SetAsyncResponseThreadName();
				result.AsyncWaitHandle.Close();
			}
			catch (EndpointNotFoundException) { }
		}

		//-----------------------------------------------------------//
		/// <summary>
        /// SendAgentsTriggerAssignmentsResponseAsync        
		/// </summary>
        //-----------------------------------------------------------//
		public void SendAgentsTriggerAssignmentsResponseAsync(IAsyncResult result)
		{
			try
			{
				m_ServiceProxy.EndSendAgentsTriggerAssignmentsRequested(result);
				SetAsyncResponseThreadName();
				result.AsyncWaitHandle.Close();
			}
			catch (EndpointNotFoundException) { }
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// AddWorkflowBreakpointResponseAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void AddWorkflowBreakpointResponseAsync(IAsyncResult result)
		{
			try
			{
				m_ServiceProxy.EndAddWorkflowBreakpointRequested(result);
				SetAsyncResponseThreadName();
				result.AsyncWaitHandle.Close();
			}
			catch (EndpointNotFoundException) { }
		}

		//-----------------------------------------------------------//
		/// <summary>
		/// RemoveWorkflowBreakpointResponseAsync
		/// </summary>
        //-----------------------------------------------------------//
		public void RemoveWorkflowBreakpointResponseAsync(IAsyncResult result)
		{
			try
			{
				m_ServiceProxy.EndRemoveWorkflowBreakpointRequested(result);
				SetAsyncResponseThreadName();
				result.AsyncWaitHandle.Close();
			}
			catch (EndpointNotFoundException) { }
		}
		#endregion

		#region UNHOOKED COMMANDS
		//-----------------------------------------------------------//
		/// <summary>
		/// Unhooked commands based on code analysis.
		/// </summary>
        //-----------------------------------------------------------//
		public IAsyncResult BeginSendGeneralEventLoggedMessageRequested(GeneralEventConstruct GeneralEvent, EventTypes theEventType, string ConnectionID, AsyncCallback callback, object asyncState)
		{
			// Starts nothing, returns null and never invokes callback, so a caller of this async
			// form has nothing to wait on. The synchronous SendGeneralEventLoggedMessageRequested
			// above does the forwarding.
			return null;
		}

		/// <summary>
		/// Starts nothing and never invokes callback. The synchronous form above does the
		/// forwarding.
		/// </summary>
		public IAsyncResult BeginSendExecutionEventLoggedMessageRequested(RunningWorkflowItemInstanceInfo ItemInstanceInfo, string ConnectionID, AsyncCallback callback, object asyncState)
		{
			return null;
		}

		/// <summary>
		/// Starts nothing and never invokes callback. The synchronous form above forwards each
		/// message list.
		/// </summary>
		public IAsyncResult BeginSendMessageToAllClientsOfTypeRequested(QueryMessageQueueResponseMessage Message, ClientType AgentType, AsyncCallback callback, object asyncState)
		{
			return null;
		}

		/// <summary>
		/// Starts nothing and never invokes callback. The synchronous form above forwards each
		/// message list.
		/// </summary>
		public IAsyncResult BeginSendMessageToSpecificClientRequested(QueryMessageQueueResponseMessage Message, string SessionID, AsyncCallback callback, object asyncState)
		{
			return null;
		}

		/// <summary>
		/// The End methods are empty, since the matching Begin methods start nothing to complete.
		/// </summary>
		public void EndSendGeneralEventLoggedMessageRequested(IAsyncResult result) { }
		public void EndSendExecutionEventLoggedMessageRequested(IAsyncResult result) { }
		public void EndSendMessageToAllClientsOfTypeRequested(IAsyncResult result) { }
		public void EndSendMessageToSpecificClientRequested(IAsyncResult result) { }
		#endregion
	}
}
