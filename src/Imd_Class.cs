/*
 * Helpers for the skin-test form: fill combo boxes from queries, add grid columns, pick a patient
 * through frmFind, and record and print a print run. A print run is one MDI_PRINT row from
 * Inst_Imd_Prn plus one MDI_PRN_REC row per order from Inst_Imd_Rec, all under one print sequence.
 * Imd_Stsm_List and Imd_Prn_Skin read those rows back through GetPrnRec, so they print only what
 * was inserted beforehand on the shared connection. Failures come back as -1, not exceptions.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Oracle.DataAccess.Client;
using Share;

namespace Imd_Stsm
{
    public class Imd_Class
    {
        //查询时附加的条件
        public static string _sWhere = "";

        //本工作站的药库号
        public static string GetImdStk()
        {
            // Reads [Imd] Stk_No from the ini file beside the program, giving an empty string when
            // the file or key is missing.
            return Global.ReadIniData("Imd", "Stk_No", "", Omd_Class.Omd_Class.iniFilePath);
        }

        /// <summary>
        /// Binds the first table of sSql to cb, so the query must alias its columns CDE and NM:
        /// both the member names and the added all row use them. Any exception, from the query or
        /// from binding, gives -1, otherwise 0.
        /// </summary>
        private static int SetComboBox(ComboBox cb, string sSql, bool bAll, params OracleParameter[] prms)
        {
            try
            {
                DataTable dt = dbAccess.ExecuteDataset(CommandType.Text, sSql, "LIST", prms).Tables[0];
                if (bAll)
                {
                    DataRow dr = dt.NewRow();
                    // The all row's value is %, so when it is passed on as a LIKE parameter it
                    // matches every code; e.g. area % lists the wards of every area.
                    dr["CDE"] = "%";
                    dr["NM"] = "全部";
                    dt.Rows.InsertAt(dr, 0);
                }
                cb.DisplayMember = "NM";
                cb.ValueMember = "CDE";
                cb.DataSource = dt;
            }
            catch
            {
                return -1;
            }
            return 0;
        }

        //字典 sCode 下的各项
        private const string sDictSql = "select dict_cde CDE, dict_value NM from sys_dict " +
                                        " where parent_id=(select dict_id from sys_dict where dict_cde=:code) order by dict_id";

        /// <summary>
        /// Lists the children of the dictionary entry whose dict_cde is sCode, in dict_id order,
        /// with no all row; e.g. OPD_AREA gives 东院 and 西院 with values A1 and A2.
        /// </summary>
        public static int SetComboBox_Dict(ComboBox cb, string sCode)
        {
            return SetComboBox(cb, sDictSql, false, new OracleParameter("code", sCode));
        }

        public static int SetComboBox_Dict_All(ComboBox cb, string sCode)
        {
            return SetComboBox(cb, sDictSql, true, new OracleParameter("code", sCode));
        }

        //病区列表，sAll 为 "0" 时首行是全部
        public static int SetComboBox_Dept(ComboBox cb, string sDept, string sArea, string sAll)
        {
            // sDept and sArea are LIKE patterns, so % leaves that column unfiltered; e.g. sDept %,
            // sArea A2 and sAll 0 give 全部 followed by the wards of area A2.
            return SetComboBox(cb, "select DEPT_CDE CDE, DEPT_NM NM from IPM_DEPT where DEPT_CDE like :dept and AREA_CDE like :area order by DEPT_CDE",
                               sAll == "0", new OracleParameter("dept", sDept), new OracleParameter("area", sArea));
        }

        //sType："1" 选择框列，"0" 文本列
        public static void SetDgvColumn(DataGridView dgv, string sName, string sDataPropertyName, string sHeaderText, int iWidth, int iDisplayIndex,
                                        string sType, bool bReadOnly, string sReserve1, string sReserve2, object oReserve, DataGridViewContentAlignment alignment)
        {
            // Any sType other than 1 makes a text column, but only 0 binds it to
            // sDataPropertyName, so another value gives an unbound text column.
            DataGridViewColumn col = sType == "1" ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            col.Name = sName;
            if (sType == "0")
                col.DataPropertyName = sDataPropertyName; //选择框不绑定：Mono 只在值为 bool 时画勾
            col.HeaderText = sHeaderText;
            col.Width = iWidth;
            col.ReadOnly = bReadOnly;
            col.DefaultCellStyle.Alignment = alignment;
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Add(col);
            col.DisplayIndex = iDisplayIndex;
        }

        //病区内有皮试医嘱、病历号或姓名以 sText 开头的病人
        public static frmFind.SFindCode FindPat(string sDept, string sText, string sReserve)
        {
            // sText + % is matched against both chart id and name, so 张 finds 张三 and 张五; distinct
            // gives one row per patient and bed, however many skin-test orders there are.
            string sSql = "select distinct a.CHT_ID 病历号, b.PAT_NM 姓名, a.BED_CDE 床号 " +
                          "  from MDI_DLVY a, REG_CHT_PAT b " +
                          " where a.CHT_ID=b.CHT_ID and a.SKIN_TEST='Y' and a.DEPT_CDE like :dept " +
                          "   and (a.CHT_ID like :text or b.PAT_NM like :text) order by a.CHT_ID";
            DataTable dt = dbAccess.ExecuteDataset(CommandType.Text, sSql, "REG_CHT_PAT",
                                                   new OracleParameter("dept", sDept), new OracleParameter("text", sText + "%")).Tables[0];
            // With no match no window opens and a default SFindCode comes back (RowCount 0,
            // m_value null), which callers tell apart from a pick by RowCount.
            if (dt.Rows.Count == 0)
                return new frmFind.SFindCode();
            using (frmFind frm = new frmFind(dt))
            {
                // ShowDialog blocks until the window closes; m_SFindCode then holds the picked row
                // as 病历号, 姓名, 床号, or the default after Esc. The struct is returned as a copy, so
                // the result survives the form's disposal.
                frm.ShowDialog();
                return frm.m_SFindCode;
            }
        }

        //打印记录
        public static int Inst_Imd_Prn(string sPrnSeq, string sType, string sUserId)
        {
            string sSql = "insert into MDI_PRINT (PRN_SEQ, PRN_TYPE, USER_ID, PRN_DT) values (:seq, :type, :user_id, Sysdate)";
            return dbAccess.ExecuteNonQuery(CommandType.Text, sSql, new OracleParameter("seq", sPrnSeq), new OracleParameter("type", sType),
                                            new OracleParameter("user_id", sUserId)) == -1 ? -1 : 0;
        }

        //打印明细，sDt：清单为医嘱时间，标签为生成时间
        public static int Inst_Imd_Rec(string sPrnSeq, int iRowNo, string sType, string sMedSeq, string sChtId, string sDeptCde, string sBedCde,
                                       string sOrdSeq, string sReserve9, string sPrcCde, decimal dReserve11, decimal dReserve12, decimal dReserve13,
                                       string sReserve14, string sReserve15, string sReserve16, string sReserve17, string sReserve18, string sReserve19,
                                       string sDt, string sReserve21, string sReserve22, string sReserve23, string sReserve24 = "", string sDtSeq = "")
        {
            // sDt goes into ORD_DT, and an empty sDtSeq, the default, is sent as null so DT_SEQ
            // stays NULL. As in Inst_Imd_Prn, an exception gives -1 and any row count gives 0.
            string sSql = "insert into MDI_PRN_REC (PRN_SEQ, ROW_NO, PRN_TYPE, MED_SEQ, CHT_ID, DEPT_CDE, BED_CDE, ORD_SEQ, PRC_CDE, ORD_DT, DT_SEQ) " +
                          "values (:seq, :row_no, :type, :med_seq, :cht_id, :dept_cde, :bed_cde, :ord_seq, :prc_cde, :dt, :dt_seq)";
            return dbAccess.ExecuteNonQuery(CommandType.Text, sSql, new OracleParameter("seq", sPrnSeq), new OracleParameter("row_no", iRowNo),
                                            new OracleParameter("type", sType), new OracleParameter("med_seq", sMedSeq),
                                            new OracleParameter("cht_id", sChtId), new OracleParameter("dept_cde", sDeptCde),
                                            new OracleParameter("bed_cde", sBedCde), new OracleParameter("ord_seq", sOrdSeq),
                                            new OracleParameter("prc_cde", sPrcCde), new OracleParameter("dt", sDt),
                                            new OracleParameter("dt_seq", sDtSeq == "" ? null : sDtSeq)) == -1 ? -1 : 0;
        }

        //一次打印的明细，带姓名和药名
        private static DataTable GetPrnRec(string sPrnSeq)
        {
            // Left joins keep a detail row whose patient or price code has no match, printing
            // blanks there. Imd_Stsm_List prints columns 0 to 4 by position under its five
            // headers, so this select order must match them; ROW_NO keeps insertion order.
            string sSql = "select a.BED_CDE, a.CHT_ID, b.PAT_NM, c.GEN_NM, a.ORD_DT " +
                          "  from MDI_PRN_REC a left join REG_CHT_PAT b on b.CHT_ID=a.CHT_ID left join VW_MST_PRC c on c.PRC_CDE=a.PRC_CDE " +
                          " where a.PRN_SEQ=:seq order by a.ROW_NO";
            return dbAccess.ExecuteDataset(CommandType.Text, sSql, "MDI_PRN_REC", new OracleParameter("seq", sPrnSeq)).Tables[0];
        }

        //打印皮试单：标题、表头、每行一条
        public static int Imd_Stsm_List(string sPrnSeq, bool bPreview, ref string sMess)
        {
            try
            {
                DataTable dt = GetPrnRec(sPrnSeq);
                float[] x = { 0, 60, 130, 190, 330 };
                int iRow = 0;
                PrintDocument doc = new PrintDocument();
                doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    Font font = new Font("宋体", 10);
                    float y = e.MarginBounds.Top;
                    e.Graphics.DrawString("皮试单", new Font("宋体", 16), Brushes.Black, e.MarginBounds.Left, y);
                    y += 40;
                    string[] header = { "床号", "病历号", "姓名", "药品", "时间" };
                    for (int j = 0; j < x.Length; j++)
                        e.Graphics.DrawString(header[j], font, Brushes.Black, e.MarginBounds.Left + x[j], y);
                    // iRow lives outside the handler, so each page resumes at the first row the
                    // last page did not fit. Rows start 25 below the header, 20 apart, while above
                    // the bottom margin: with margins 100 and 1000, rows sit at 165 to 985, 42 per
                    // page.
                    for (y += 25; iRow < dt.Rows.Count && y < e.MarginBounds.Bottom; iRow++, y += 20)
                    {
                        for (int j = 0; j < x.Length; j++)
                            e.Graphics.DrawString(dt.Rows[iRow][j].ToString(), font, Brushes.Black, e.MarginBounds.Left + x[j], y);
                    }
                    // HasMorePages raises PrintPage again, which redraws title and header before
                    // the remaining rows; an empty table prints one page with just those.
                    e.HasMorePages = iRow < dt.Rows.Count;
                };
                if (bPreview)
                    new PrintPreviewDialog { Document = doc }.ShowDialog();
                else
                    doc.Print();
            }
            catch (Exception err)
            {
                sMess = err.Message;
                return -1;
            }
            return 0;
        }

        //打印皮试标签：每条一页
        public static int Imd_Prn_Skin(string sPrnSeq, ref string sMess)
        {
            try
            {
                DataTable dt = GetPrnRec(sPrnSeq);
                int iRow = 0;
                PrintDocument doc = new PrintDocument();
                doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    // One record per PrintPage call, so every label gets its own page with four
                    // lines: bed and name, chart id, drug with 皮试液, and ORD_DT.
                    DataRow dr = dt.Rows[iRow++];
                    string sLabel = "床号：" + dr["BED_CDE"] + "  " + dr["PAT_NM"] + "\n病历号：" + dr["CHT_ID"] +
                                    "\n" + dr["GEN_NM"] + " 皮试液\n" + dr["ORD_DT"];
                    e.Graphics.DrawString(sLabel, new Font("宋体", 12), Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top);
                    e.HasMorePages = iRow < dt.Rows.Count;
                };
                // The handler reads dt.Rows[iRow] unchecked, so with no records nothing is printed
                // rather than failing, and 0 is still returned.
                if (dt.Rows.Count > 0)
                    doc.Print();
            }
            catch (Exception err)
            {
                sMess = err.Message;
                return -1;
            }
            return 0;
        }
    }
}
