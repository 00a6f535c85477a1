namespace BelveNex.Utilities.v11
{
    /// <summary>
    /// Message-processing profiler; ServerBase holds one, and it is only switched on by ENABLE_MESSAGEPROCESSING_PROFILING.
    /// </summary>
    public class Profiler
    {
    }
}
