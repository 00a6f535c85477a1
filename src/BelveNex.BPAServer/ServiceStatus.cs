/*
 * Holds the Windows service status record and its state codes, alongside the server security mode.
 */
namespace BelveNex.BPAServer
{
    /// <summary>
    /// Seven 32-bit ints in the field order of the Win32 SERVICE_STATUS structure. C# lays out
    /// struct fields sequentially by default, so reordering them would break that match.
    /// </summary>
    public struct SERVICE_STATUS
    {
        public int serviceType;
        public int currentState;
        public int controlsAccepted;
        public int win32ExitCode;
        public int serviceSpecificExitCode;
        public int checkPoint;
        public int waitHint;
    }

    public enum ServerSecurityEnum : int {
        
        Password = 0,
        
        SSL = 1,
    }

    /// <summary>
    /// Values 1 to 7 are the Win32 service state codes. Nothing sits at 0, so default(State) is not
    /// a named member.
    /// </summary>
    public enum State : int {
        
        SERVICE_STOPPED = 1,
        
        SERVICE_START_PENDING = 2,
        
        SERVICE_STOP_PENDING = 3,
        
        SERVICE_RUNNING = 4,
        
        SERVICE_CONTINUE_PENDING = 5,
        
        SERVICE_PAUSE_PENDING = 6,
        
        SERVICE_PAUSED = 7,
    }
}
