/*
 * Holds the server properties identifier and the settings file path, which is read from
 * BelvenexConstants.
 */
using BelveNex.BPAServer;

namespace BelveNex.Utilities.v11
{
    public static class InfoManagerConstants
    {
        public const string SERVER_PROPERTIES_ID = "{F910794D-0969-409d-9096-BB9A5BF3D5FE}";

        public static string SERVER_CONFIG_PATH = BelvenexConstants.ServerConfigFilename;
    }
}
