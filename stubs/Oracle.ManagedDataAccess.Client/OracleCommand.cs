// STAND-IN for Oracle's OracleCommand: its connection never opens here, so no command runs.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleCommand : DbCommand
    {
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        /// <summary>
        /// In this stub, reading Parameters always throws. The Oracle class returns its parameter
        /// collection whether or not the connection is open.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection { get { throw NotOpen(); } }
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
            throw NotOpen();
        }

        protected override DbParameter CreateDbParameter()
        {
            throw NotOpen();
        }

        public override int ExecuteNonQuery()
        {
            throw NotOpen();
        }

        public override object ExecuteScalar()
        {
            throw NotOpen();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            throw NotOpen();
        }

        private static Exception NotOpen()
        {
            return new InvalidOperationException("Connection must be open for this operation");
        }
    }
}
