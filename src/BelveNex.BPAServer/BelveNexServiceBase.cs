using System;
using System.Reflection;
using BelveNex.Utilities.v11;

namespace BelveNex.BPAServer
{
	public class BelveNexServiceBase : System.ServiceProcess.ServiceBase
	{
		private const int NO_ERROR = 0;
		/// <summary>
		/// Returned to the service control manager to refuse a power request.
		/// </summary>
		private const int BROADCAST_QUERY_DENY = 0x424D5144;

		protected SERVICE_STATUS myServiceStatus = new SERVICE_STATUS();
		protected FieldInfo handlerEx;
		protected Delegate m_Forward;

		public BelveNexServiceBase()
		{
			// Reaches non-public ServiceBase members by name; Initialize(false) runs here only
			// when the member exists.
			MethodInfo initInfo = typeof(System.ServiceProcess.ServiceBase).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic);
			if (initInfo != null) // Mono's ServiceBase has neither Initialize nor commandCallbackEx: no power-event hook there
			{
			initInfo.Invoke(this, new object[] { false });


			handlerEx = typeof(System.ServiceProcess.ServiceBase).GetField("commandCallbackEx", System.Reflection.BindingFlags.NonPublic | BindingFlags.Instance);
			// The original callback is kept so every control other than power events still reaches
			// ServiceBase.
			m_Forward = (Delegate)handlerEx.GetValue(this);
			// Binds by name to the private ServiceCallbackEx; renaming it or changing its
			// signature makes this throw.
			Delegate handlerTemp = Delegate.CreateDelegate(m_Forward.GetType(), this, "ServiceCallbackEx");
			handlerEx.SetValue(this, handlerTemp);
			}


			//register an event handler in the application domain for 'unhandled exceptions'
			//I do this because sometimes the .NET framework does not throw the exception to the service
			//but just closes the process... so this event handler closes the process if an unhandled
			//exception occurs.  Normally only an exception on another thread would cause this.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

			System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
			// Raises the priority of the whole process, not just the service thread.
			thisProc.PriorityClass = System.Diagnostics.ProcessPriorityClass.High;
		}

		[System.Runtime.InteropServices.DllImportAttribute("advapi32.dll", EntryPoint = "SetServiceStatus", SetLastError = true)]
		public static extern int SetServiceStatus(IntPtr hServiceStatus, ref SERVICE_STATUS lpServiceStatus);


		private int ServiceCallbackEx(int command, int eventType, IntPtr eventData,
								IntPtr eventContext)
		{
			//only handle power events here
			if (13 != command)
				return (int)m_Forward.DynamicInvoke(new object[] { command, eventType, eventData, eventContext });


			// eventType is passed straight through as a PowerBroadcastStatus. A true result grants
			// the request and false refuses it.
			if (OnPowerEvent((System.ServiceProcess.PowerBroadcastStatus)eventType))
				return NO_ERROR;
			else
				return BROADCAST_QUERY_DENY;
		}


		protected override bool OnPowerEvent(System.ServiceProcess.PowerBroadcastStatus powerStatus)
		{
			string ev = string.Empty;
			switch (powerStatus)
			{
				case System.ServiceProcess.PowerBroadcastStatus.BatteryLow:
					ev = "BatteryLow";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.OemEvent:
					ev = "OemEvent";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.PowerStatusChange:
					ev = "PowerStatusChange";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.QuerySuspend:
					ev = "QuerySuspend";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.QuerySuspendFailed:
					ev = "QuerySuspendFailed";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.ResumeAutomatic:
					ev = "ResumeAutomatic";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.ResumeCritical:
					ev = "ResumeCritical";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.ResumeSuspend:
					ev = "ResumeSuspend";
					break;
				case System.ServiceProcess.PowerBroadcastStatus.Suspend:
					ev = "Suspend";
					break;
				default:
					ev = "???";
					break;
			}

			// Always returns true, so ServiceCallbackEx never answers with BROADCAST_QUERY_DENY.
			return true; //Suspend/pause if received
		}

		protected override void OnStop()
		{
			// Null-conditional because handlerEx stays null when no hook was installed.
			handlerEx?.SetValue(this, null);
			if (null != m_Server && false == m_Server.ShuttingDown)
			{
				//Add 10 more seconds to the wait time to stop the service
				try { RequestAdditionalTime(10 * 1000); } catch (NotImplementedException) { } // not under Mono

				// Set before Stop, so a second call (OnShutdown after OnStop) does not stop the
				// server again.
				m_Server.ShuttingDown = true;
				m_Server.Stop();
			}
		}

		/// <summary>
		/// For telling the service to behave like stop when the operating system gets shutdown
		/// </summary>
		protected override void OnShutdown()
		{
			OnStop();
		}

		/// <summary>
		/// I created this because ServiceBase's OnStart is protected... so need this to call from Main
		/// </summary>
		public void Start(string[] args)
		{
			OnStart(args);
		}


		/// <summary>
		/// Always reports the license as valid.
		/// </summary>
		/// <returns></returns>
		protected bool CheckBetaLicense()
		{
			return true;
		}


		private void OnUnhandledException(object o, UnhandledExceptionEventArgs e)
		{
			Exception exp = (Exception)e.ExceptionObject;
			string message = "Unhandled Exception:\n" + exp.ToString();
			StringManager.GuardedWriteToEventLog(m_EventLogSourceName, message, System.Diagnostics.EventLogEntryType.Error);

			System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
			// Ends the process after logging rather than letting it continue in an unknown state.
			thisProc.Kill();
		}
		/// <summary>
		/// Sequential layout of seven Int32 fields mirrors the native struct passed to
		/// SetServiceStatus; field order and widths must stay as they are.
		/// </summary>
		[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
		public struct SERVICE_STATUS
		{
			public System.Int32 dwServiceType;
			public System.Int32 dwCurrentState;
			public System.Int32 dwControlsAccepted;
			public System.Int32 dwWin32ExitCode;
			public System.Int32 dwServiceSpecificExitCode;
			public System.Int32 dwCheckPoint;
			public System.Int32 dwWaitHint;
		}

		protected string m_EventLogSourceName;
		protected ServerBase m_Server;
	}
}
