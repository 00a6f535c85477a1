// STAND-IN for Devart's dotConnect for MySQL (Devart.Data.MySql), which can't be had here.
// It hands the work to the served MySqlConnector package and accepts the Devart keywords that
// ServerBase.CorrectMySqlConnectionString writes (Host=, Found Rows=true).
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.MySql
{
    public class MySqlConnection : DbConnection
    {
        private readonly MySqlConnector.MySqlConnection m_Inner = new MySqlConnector.MySqlConnection();

        public MySqlConnection()
        {
        }

        public MySqlConnection(string ConnectionString)
        {
            this.ConnectionString = ConnectionString;
        }

        internal MySqlConnector.MySqlConnection Inner
        {
            get { return m_Inner; }
        }

        /// <summary>
        /// Devart's "Found Rows=true" (report matched, not changed, rows) is MySqlConnector's "UseAffectedRows=false".
        /// </summary>
        public override string ConnectionString
        {
            get { return m_Inner.ConnectionString; }
            set
            {
                DbConnectionStringBuilder theBuilder = new DbConnectionStringBuilder();
                theBuilder.ConnectionString = value ?? string.Empty;
                object theFoundRows;
                if (theBuilder.TryGetValue("Found Rows", out theFoundRows))
                {
                    theBuilder.Remove("Found Rows");
                    theBuilder["UseAffectedRows"] = !Convert.ToBoolean(theFoundRows);
                }
                m_Inner.ConnectionString = theBuilder.ConnectionString;
            }
        }

        public override string Database { get { return m_Inner.Database; } }
        public override string DataSource { get { return m_Inner.DataSource; } }
        public override string ServerVersion { get { return m_Inner.ServerVersion; } }
        public override ConnectionState State { get { return m_Inner.State; } }

        public override void Open()
        {
            try
            {
                m_Inner.Open();
            }
            catch (MySqlConnector.MySqlException e)
            {
                throw new MySqlException(e);
            }
        }

        public override void Close()
        {
            m_Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            // A server error here surfaces as MySqlConnector's MySqlException, not as Devart's,
            // because only Open and command execution wrap it.
            m_Inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // This returns MySqlConnector's transaction object, unlike Devart, which returns its
            // own MySqlTransaction.
            return m_Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            MySqlCommand theCommand = new MySqlCommand();
            theCommand.Connection = this;
            return theCommand;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
