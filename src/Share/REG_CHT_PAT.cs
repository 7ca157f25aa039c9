/*
 * Looks a patient up by card number and keeps chart id and name in two public fields.
 */
using System.Data;
using Oracle.DataAccess.Client;

namespace Share
{
    public class REG_CHT_PAT
    {
        public string CHT_ID = "";
        public string PAT_NM = "";

        //按卡号读病人，没有时留空
        public void getByCard(string sCard)
        {
            DataTable dt = dbAccess.ExecuteDataset(CommandType.Text, "select CHT_ID, PAT_NM from REG_CHT_PAT where CARD_NO=:card",
                                                   "REG_CHT_PAT", new OracleParameter("card", sCard)).Tables[0];
            // No match sets both fields to "", overwriting an earlier lookup; with several rows
            // the first returned wins.
            CHT_ID = dt.Rows.Count == 0 ? "" : dt.Rows[0]["CHT_ID"].ToString();
            PAT_NM = dt.Rows.Count == 0 ? "" : dt.Rows[0]["PAT_NM"].ToString();
        }
    }
}
