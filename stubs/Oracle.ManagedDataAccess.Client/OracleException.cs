// STAND-IN for Oracle's OracleException.
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleException : DbException
    {
        public OracleException(string Message)
            : base(Message)
        {
        }
    }
}
