// STAND-IN for Devart's MySqlCommand: runs through MySqlConnector and raises Devart's MySqlException.
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.MySql
{
    public class MySqlCommand : DbCommand
    {
        private readonly MySqlConnector.MySqlCommand m_Inner = new MySqlConnector.MySqlCommand();
        private MySqlConnection m_Connection = null;

        public override string CommandText { get { return m_Inner.CommandText; } set { m_Inner.CommandText = value; } }
        public override int CommandTimeout { get { return m_Inner.CommandTimeout; } set { m_Inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return m_Inner.CommandType; } set { m_Inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return m_Inner.UpdatedRowSource; } set { m_Inner.UpdatedRowSource = value; } }

        protected override DbConnection DbConnection
        {
            get { return m_Connection; }
            set
            {
                m_Connection = (MySqlConnection)value;
                m_Inner.Connection = m_Connection == null ? null : m_Connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return m_Inner.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return m_Inner.Transaction; }
            // Only a MySqlConnector transaction, the kind BeginDbTransaction returns here, is
            // accepted. Unlike Devart, whose transactions are Devart MySqlTransaction objects, any
            // other DbTransaction throws InvalidCastException.
            set { m_Inner.Transaction = (MySqlConnector.MySqlTransaction)value; }
        }

        public override void Cancel()
        {
            m_Inner.Cancel();
        }

        public override void Prepare()
        {
            m_Inner.Prepare();
        }

        /// <summary>
        /// This returns a MySqlConnector parameter, unlike Devart's MySqlCommand, whose parameters
        /// are Devart.Data.MySql.MySqlParameter, so a cast to Devart's type fails.
        /// </summary>
        protected override DbParameter CreateDbParameter()
        {
            return m_Inner.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                return m_Inner.ExecuteNonQuery();
            }
            catch (MySqlConnector.MySqlException e)
            {
                throw new MySqlException(e);
            }
        }

        public override object ExecuteScalar()
        {
            try
            {
                return m_Inner.ExecuteScalar();
            }
            catch (MySqlConnector.MySqlException e)
            {
                throw new MySqlException(e);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            try
            {
                return m_Inner.ExecuteReader(behavior);
            }
            catch (MySqlConnector.MySqlException e)
            {
                throw new MySqlException(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
