/*
 * Process-wide state and helpers: the current user id, one stored transaction on the shared
 * connection, next-id lookup, and a line-based ini reader and writer that agree on keys through
 * IniKey. CommitTrans and RollBackTrans act on the transaction BeginTrans stored, so BeginTrans
 * must come first, and a second BeginTrans overwrites the stored one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Oracle.DataAccess.Client;

namespace Share
{
    public class Global
    {
        public static string g_UserId = "";
        private static OracleTransaction _trans;

        //下一个编号：最大值加一，空表为 1
        public static int GetMaxId(string sTable, string sColumn)
        {
            // Maximum plus one, nvl making an empty table give 0 + 1 = 1; e.g. a maximum of 41
            // gives 42.
            string sSql = "select nvl(max(" + sColumn + "), 0) + 1 from " + sTable;
            return Convert.ToInt32(dbAccess.ExecuteDataset(CommandType.Text, sSql, sTable).Tables[0].Rows[0][0]);
        }

        //读配置文件 [Section] Key=值
        public static string ReadIniData(string Section, string Key, string NoText, string iniFilePath)
        {
            if (!File.Exists(iniFilePath))
                return NoText;
            string sSection = "";
            // Section and key names compare case-insensitively and the first matching line wins;
            // the value is everything after the first = trimmed, so ConnStr = a=b gives a=b. Lines
            // before any header belong to section "".
            foreach (string sLine in File.ReadAllLines(iniFilePath))
            {
                string s = sLine.Trim();
                if (s.StartsWith("[") && s.EndsWith("]"))
                    sSection = s.Substring(1, s.Length - 2).Trim();
                else if (sSection.Equals(Section, StringComparison.OrdinalIgnoreCase) && IniKey(s).Equals(Key, StringComparison.OrdinalIgnoreCase))
                    return s.Substring(s.IndexOf('=') + 1).Trim();
            }
            return NoText;
        }

        //写配置文件，没有的节和键加上
        public static bool WriteIniData(string Section, string Key, string Value, string iniFilePath)
        {
            try
            {
                List<string> lines = File.Exists(iniFilePath) ? new List<string>(File.ReadAllLines(iniFilePath)) : new List<string>();
                // Uses the first matching header, or appends one at the end. The loop stops at the
                // next header; an existing key line is removed and the new line goes in its place,
                // otherwise at the section's end, e.g. just before [DB]. Any exception gives
                // false.
                int i = lines.FindIndex(s => s.Trim().Equals("[" + Section + "]", StringComparison.OrdinalIgnoreCase));
                if (i == -1)
                {
                    lines.Add("[" + Section + "]");
                    i = lines.Count - 1;
                }
                for (i++; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
                {
                    if (IniKey(lines[i].Trim()).Equals(Key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines.RemoveAt(i);
                        break;
                    }
                }
                lines.Insert(i, Key + "=" + Value);
                File.WriteAllLines(iniFilePath, lines.ToArray());
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string IniKey(string sLine)
        {
            int i = sLine.IndexOf('=');
            // Text before the first = trimmed; a line without =, or starting with it, has key ""
            // and matches no named key.
            return i > 0 ? sLine.Substring(0, i).Trim() : "";
        }

        public static void BeginTrans()
        {
            _trans = dbAccess.Connection.BeginTransaction();
        }

        public static void CommitTrans()
        {
            _trans.Commit();
        }

        public static void RollBackTrans()
        {
            _trans.Rollback();
        }
    }
}
