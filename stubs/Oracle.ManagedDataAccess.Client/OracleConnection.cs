// STAND-IN for Oracle.ManagedDataAccess.Client: no Oracle client for net48 nor Oracle server can be had here.
// Opening a connection fails with an OracleException, as a client with no listener to reach would.
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleConnection : DbConnection
    {
        public OracleConnection()
        {
        }

        public OracleConnection(string ConnectionString)
        {
            this.ConnectionString = ConnectionString;
        }

        public override string ConnectionString { get; set; }
        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return string.Empty; } }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return ConnectionState.Closed; } }

        public override void Open()
        {
            throw new OracleException("ORA-12541: TNS:no listener");
        }

        public override void Close()
        {
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new OracleException("ORA-12541: TNS:no listener");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new OracleException("ORA-12541: TNS:no listener");
        }

        protected override DbCommand CreateDbCommand()
        {
            OracleCommand theCommand = new OracleCommand();
            theCommand.Connection = this;
            return theCommand;
        }
    }
}
