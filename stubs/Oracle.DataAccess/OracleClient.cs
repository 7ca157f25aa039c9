// Stand-in for Oracle's client library (Oracle.DataAccess), which cannot be had here: only the members that this
// program calls, each handed on to MySqlConnector. Every connection runs in sql_mode=ORACLE, so the Oracle SQL of
// the program runs unchanged on MariaDB; parameters are written as Oracle takes them (:name).
using System.Data;
using System.Text;
using MySqlConnector;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection
    {
        internal readonly MySqlConnection Conn;
        internal MySqlTransaction Trans;

        public OracleConnection(string sConnStr)
        {
            Conn = new MySqlConnection(sConnStr);
        }

        public void Open()
        {
            Conn.Open();
            // This stub switches MariaDB to sql_mode=ORACLE on open; Oracle's
            // OracleConnection.Open only opens.
            new MySqlCommand("SET sql_mode=ORACLE", Conn).ExecuteNonQuery();
        }

        //命令自动加入连接上打开的事务，同 ODP.NET
        public OracleTransaction BeginTransaction()
        {
            Trans = Conn.BeginTransaction();
            return new OracleTransaction(this);
        }
    }

    public class OracleTransaction
    {
        private readonly OracleConnection _conn;

        internal OracleTransaction(OracleConnection conn)
        {
            _conn = conn;
        }

        public void Commit()
        {
            _conn.Trans.Commit();
            _conn.Trans = null;
        }

        public void Rollback()
        {
            _conn.Trans.Rollback();
            _conn.Trans = null;
        }
    }

    public class OracleParameter
    {
        public string ParameterName;
        public object Value;

        public OracleParameter(string sName, object oValue)
        {
            ParameterName = sName;
            Value = oValue;
        }
    }

    public class OracleParameterCollection
    {
        private readonly MySqlParameterCollection _prms;

        internal OracleParameterCollection(MySqlParameterCollection prms)
        {
            _prms = prms;
        }

        public OracleParameter Add(OracleParameter prm)
        {
            // Parameters here match by name once : becomes @, so one parameter serves every :text
            // in a statement; ODP.NET's OracleCommand binds by position unless BindByName is true.
            _prms.AddWithValue("@" + prm.ParameterName.TrimStart(':'), prm.Value);
            return prm;
        }
    }

    public class OracleCommand
    {
        internal readonly MySqlCommand Cmd;

        public OracleCommand(string sSql, OracleConnection conn)
        {
            Cmd = new MySqlCommand(ToMySql(sSql), conn.Conn, conn.Trans);
            Parameters = new OracleParameterCollection(Cmd.Parameters);
        }

        public OracleParameterCollection Parameters { get; private set; }

        public CommandType CommandType
        {
            get { return Cmd.CommandType; }
            set { Cmd.CommandType = value; }
        }

        public int ExecuteNonQuery()
        {
            return Cmd.ExecuteNonQuery();
        }

        //:name -> @name，引号内的文字（如 'hh24:mi:ss'）不动
        private static string ToMySql(string sSql)
        {
            StringBuilder sb = new StringBuilder(sSql);
            bool bQuote = false;
            for (int i = 0; i < sb.Length - 1; i++)
            {
                if (sb[i] == '\'')
                    bQuote = !bQuote;
                else if (sb[i] == ':' && !bQuote && (char.IsLetter(sb[i + 1]) || sb[i + 1] == '_'))
                    sb[i] = '@';
            }
            return sb.ToString();
        }
    }

    public class OracleDataAdapter
    {
        private readonly OracleCommand _cmd;

        public OracleDataAdapter(OracleCommand cmd)
        {
            _cmd = cmd;
        }

        public int Fill(DataSet ds, string sTableName)
        {
            return new MySqlDataAdapter(_cmd.Cmd).Fill(ds, sTableName);
        }
    }
}
