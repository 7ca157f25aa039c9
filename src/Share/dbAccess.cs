/*
 * One Oracle connection shared by the program: NewCommand builds every command on it,
 * ExecuteDataset returns filled results and lets exceptions through, while ExecuteNonQuery reports
 * them as -1.
 */
using System.Data;
using Oracle.DataAccess.Client;

namespace Share
{
    public class dbAccess
    {
        private static OracleConnection _conn;

        //共用的连接，连接串在配置文件 [DB] ConnStr
        public static OracleConnection Connection
        {
            get
            {
                // _conn is set only after Open succeeds, so a failed open is tried again on the
                // next access.
                if (_conn == null)
                {
                    OracleConnection conn = new OracleConnection(Global.ReadIniData("DB", "ConnStr", "", Omd_Class.Omd_Class.iniFilePath));
                    conn.Open();
                    _conn = conn;
                }
                return _conn;
            }
        }

        private static OracleCommand NewCommand(CommandType commandType, string sSql, OracleParameter[] prms)
        {
            OracleCommand cmd = new OracleCommand(sSql, Connection);
            cmd.CommandType = commandType;
            foreach (OracleParameter prm in prms)
                cmd.Parameters.Add(prm);
            return cmd;
        }

        public static DataSet ExecuteDataset(CommandType commandType, string sSql, string sTableName, params OracleParameter[] prms)
        {
            DataSet ds = new DataSet();
            new OracleDataAdapter(NewCommand(commandType, sSql, prms)).Fill(ds, sTableName);
            return ds;
        }

        //返回影响的行数，失败返回 -1
        public static int ExecuteNonQuery(CommandType commandType, string sSql, params OracleParameter[] prms)
        {
            try
            {
                // Any exception, including failing to open the connection, becomes -1; a statement
                // that touches no rows still returns 0.
                return NewCommand(commandType, sSql, prms).ExecuteNonQuery();
            }
            catch
            {
                return -1;
            }
        }
    }
}
