// STAND-IN for Devart's MySqlException: carries the server's message from MySqlConnector.
using System.Data.Common;

namespace Devart.Data.MySql
{
    public class MySqlException : DbException
    {
        public MySqlException(MySqlConnector.MySqlException Inner)
            : base(Inner.Message, Inner)
        {
        }
    }
}
