/*
 * Opens MySQL connections from the POGS connection string and runs SQL text on an open connection
 * the caller supplies, either filling a DataTable or returning the affected row count; the caller
 * keeps and closes the connection.
 */
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["POGS"].ConnectionString);
            conn.Open();
            return conn;
        }

        public DataTable List(string strSql, MySqlConnection conn)
        {
            DataTable dt = new DataTable();
            new MySqlDataAdapter(strSql, conn).Fill(dt);
            return dt;
        }

        public int sqlExecute(string strSql, MySqlConnection conn)
        {
            return new MySqlCommand(strSql, conn).ExecuteNonQuery();
        }
    }
}
