/*
 * Reports the version number of the assembly that holds this class.
 */
namespace BelveNex.Utilities.v11
{
    public static class ApplicationInfo
    {
        public static string ServerVersion
        {
            get { return typeof(ApplicationInfo).Assembly.GetName().Version.ToString(); }
        }
    }
}
