/*
 * Finds active skin-test solution orders in MDI_DLVY, shows them in a grid, and prints a list or
 * labels for the rows the user ticks. Loading the form fills the print-state, area and ward combo
 * boxes and restores the last area from the ini file; closing saves it. Searching builds SQL from
 * the filter controls, binds the result to dgvOrd and rebuilds the columns. Each print button
 * opens a transaction, and Prn_List or Prn_Lbl writes one MDI_PRINT header, a detail per ticked
 * row and PRN_FLG='Y' for that row. Any -1 result rolls the whole batch back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Oracle.DataAccess.Client;

using Share;
using Omd_Class;

namespace Imd_Stsm
{
    public partial class Imd_Stsm : Form
    {
        /// <summary>
        /// Result of the latest search; dgvOrd is bound to its first table. cbAll_CheckedChanged
        /// reads its row count, but only after checking that the grid has rows.
        /// </summary>
        private DataSet OrdDt;
        /// <summary>
        /// Stock number read once when the form is created; every search is limited to rows with
        /// this STK_NO.
        /// </summary>
        string _Imd_Stock = Imd_Class.GetImdStk();

        public Imd_Stsm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces all grid columns with eight columns tied to query field names and returns 0, or
        /// -1 if any call throws. Query fields with no column here, such as MED_SEQ, DEPT_CDE,
        /// ORD_SEQ and DT_SEQ, stay reachable through each row's bound DataRow, which is how the
        /// print methods read them.
        /// </summary>
        public int SetDgvOrd()
        {
            try
            {
                dgvOrd.Columns.Clear();
                Imd_Class.SetDgvColumn(dgvOrd, "SEL", "SEL", "选", 20, 0, "1", false, "", "", null, DataGridViewContentAlignment.MiddleCenter);
                Imd_Class.SetDgvColumn(dgvOrd, "PRN_FLG", "PRN_FLG", "打印否", 70, 1, "0", true, "", "", null, DataGridViewContentAlignment.MiddleCenter);
                Imd_Class.SetDgvColumn(dgvOrd, "CHT_ID", "CHT_ID", "病历号", 90, 2, "0", true, "", "", null, DataGridViewContentAlignment.MiddleLeft);
                Imd_Class.SetDgvColumn(dgvOrd, "PAT_NM", "PAT_NM", "姓名", 100, 3, "0", true, "", "", null, DataGridViewContentAlignment.MiddleLeft);
                Imd_Class.SetDgvColumn(dgvOrd, "BED_CDE", "BED_CDE", "病区床号", 80, 4, "0", true, "", "", null, DataGridViewContentAlignment.MiddleLeft);
                Imd_Class.SetDgvColumn(dgvOrd, "PRC_NM", "PRC_NM", "药品名称\\规格\\厂家", 260, 5, "0", true, "", "", null, DataGridViewContentAlignment.MiddleLeft);
                Imd_Class.SetDgvColumn(dgvOrd, "STRT_DT", "STRT_DT", "开始时间", 140, 6, "0", true, "", "", null, DataGridViewContentAlignment.MiddleLeft);
                Imd_Class.SetDgvColumn(dgvOrd, "ALLERGY_KIND", "ALLERGY_KIND", "过敏类别", 100, 7, "0", true, "", "", null, DataGridViewContentAlignment.MiddleLeft);
            }
            catch
            {
                return -1;
            }
            return 0;
        }

        private void SearchOrd()
        {
            // Holds the optional chart-number condition; quotes in the entry are doubled so it
            // stays inside the SQL literal, e.g. A'1 becomes A''1.
            string _swhere = "";

            if (tbCht_Id.Text.Trim() != "")
            {
                _swhere = _swhere + " And CHT_ID='" + tbCht_Id.Text.Trim().Replace("'", "''") + "' ";
            }

            // SEL starts as 'N' so every row begins unticked. Rows are kept when they are skin
            // tests and DC_FLG is 'N', and have no end date, or have ORD_TYPE 'S', or an end date
            // not yet passed. Print state, ward and area are matched with LIKE against the combo
            // values, so a wildcard value widens the match. Imd_Class._sWhere is appended as raw
            // condition text.
            string sSql = "select 'N' SEL, " +
                    "       MED_SEQ, "+
                    "       PRN_FLG, " +
                    "       CHT_ID, " +
                    "       (Select Pat_Nm From REG_CHT_PAT Where CHT_ID=a.CHT_ID) PAT_NM, "+ 
                    "       DEPT_CDE, "+ 
                    "       BED_CDE, "+ 
                    "       (Select GEN_NM||'    皮试液' Prc_Nm From VW_MST_PRC Where PRC_CDE=A.PRC_CDE) PRC_NM, " +
                    "       PRC_CDE, " +
                    "       ORD_SEQ, "+
                    "       DT_SEQ,  " +
                    "       (select to_char(CLN_DT,'yyyy/mm/dd hh24:mi:ss') from OPD_DRUG where PS_SEQ=a.ORD_SEQ and REG_SEQ=a.DT_SEQ) ORD_DT, "+ 
                    "       To_Char(STRT_DT,'YYYY/MM/DD HH24:MI:SS') STRT_DT,  "+ 
                    "       To_Char(CRE_DT,'YYYY/MM/DD HH24:MI:SS') CRE_DT,  " +
                    "       (select dict_value from sys_dict where parent_id=(select dict_id from sys_dict where dict_cde='allergy')" +
                    "                                           and dict_cde=(select ALLERGY_KIND from vw_mst_prc where prc_cde=a.prc_cde)) ALLERGY_KIND "+
                    "  From MDI_DLVY a "+
                    " Where SKIN_TEST='Y' " +
                    "   And DC_FLG='N' " +
                    "   And (END_DT is Null " +
                    "          Or (END_DT is Not Null And " +
                    "             (ORD_TYPE='S' Or END_DT>=Sysdate) " +
                    "              ) " +
                    "          )"+
                    "   And PRN_FLG like '"+cbPrn.SelectedValue.ToString()+"'" + _swhere +
                    "   And DEPT_CDE like '" + cbDept.SelectedValue.ToString() + "'" +
                    "   And DEPT_CDE in (Select DEPT_CDE from IPM_DEPT where AREA_CDE like '" + cbArea.SelectedValue.ToString() + "') "+ 
                    Imd_Class._sWhere +
                    "   And STK_NO='"+_Imd_Stock+"'";
            // The grid is bound before SetDgvOrd runs, so the rebuilt columns attach to the new
            // table.
            OrdDt = dbAccess.ExecuteDataset(CommandType.Text, sSql, "MDI_DLVY");
            dgvOrd.DataSource = OrdDt.Tables[0];

            if (SetDgvOrd() == -1)
            {
                MessageBox.Show("生成医嘱发药表格失败！");
            }
        }

        //打印皮试单
        private int Prn_List(out string sMess)
        {
            // Runs inside the transaction opened by btnPrn_Bill_Click; on any -1 return the caller
            // rolls back the header, details and flag updates together.
            try
            {
                sMess = "";
                // A new PRN_SEQ from GetMaxId; the header uses print type "11", and every detail
                // row written below shares this sequence.
                string _prn_seq = Global.GetMaxId("MDI_PRINT", "PRN_SEQ").ToString();
                if (Imd_Class.Inst_Imd_Prn(_prn_seq, "11", Global.g_UserId) == -1)
                {
                    sMess = "新增打印记录表[MDI_PRINT]失败！";
                    return -1;
                }

                // Walks grid rows in display order and acts only on rows whose SEL check box shows
                // as ticked.
                for (int i = 0; i < dgvOrd.Rows.Count; i++)
                {
                    if (dgvOrd.Rows[i].Cells["SEL"].FormattedValue.ToString().ToUpper() == "TRUE")
                    {
                        // The bound DataRow is used because after sorting a grid index no longer
                        // matches the table index.
                        DataRow dr = ((DataRowView)dgvOrd.Rows[i].DataBoundItem).Row; //表格排序后行号与表的行号不同
                        string _med_seq = dr["MED_SEQ"].ToString();
                        string _cht_id = dr["CHT_ID"].ToString();
                        string _dept_cde = dr["DEPT_CDE"].ToString();
                        string _bed_cde = dr["BED_CDE"].ToString();
                        string _ord_seq = dr["ORD_SEQ"].ToString();
                        string _prc_cde = dr["PRC_CDE"].ToString();
                        string _ord_dt = dr["ORD_DT"].ToString();

                        // The detail number is the grid position plus one, so ticking rows 0 and 2
                        // gives details 1 and 3; ORD_DT goes in as the date argument.
                        if (Imd_Class.Inst_Imd_Rec(_prn_seq, i + 1, "11", _med_seq, _cht_id, _dept_cde, _bed_cde, _ord_seq, "", _prc_cde,
                                         0, 0, 0, "", "", "", "", "", "", _ord_dt, "", "", "") == -1)
                        {
                            sMess = "新增打印明细表[MDI_PRN_REC]失败！";
                            return -1;
                        }
                        string sSql = "update MDI_DLVY set PRN_FLG='Y' where MED_SEQ='" + _med_seq + "'";
                        if (dbAccess.ExecuteNonQuery(CommandType.Text, sSql) == -1)
                        {
                            sMess = "床号：" + dr["BED_CDE"].ToString() + "\r\n" +
                                     dr["PRC_NM"].ToString() + "\r\n\r\n修改打印标志失败！";
                            return -1;
                        }
                        // The grid cell is updated too, so the screen shows the new print state
                        // without a new search.
                        dgvOrd.Rows[i].Cells["PRN_FLG"].Value = "Y";
                    }
                }

                // Printing runs only after every ticked row is recorded, reading by the shared
                // sequence; its error text comes back through sMess.
                if (Imd_Class.Imd_Stsm_List(_prn_seq, false, ref sMess) == -1)
                {
                    return -1;
                }

                return 0;
            }
            catch(Exception err)
            {
                // Any exception becomes the message and a -1 result, so the caller still rolls
                // back.
                sMess = err.Message;
                return -1;
            }
        }

        //打印皮试标签
        private int Prn_Lbl(out string sMess)
        {
            // Same flow as Prn_List, but with print type "13", CRE_DT as the date argument and
            // DT_SEQ as an extra final argument.
            try
            {
                sMess = "";
                string _prn_seq = Global.GetMaxId("MDI_PRINT", "PRN_SEQ").ToString();
                if (Imd_Class.Inst_Imd_Prn(_prn_seq, "13", Global.g_UserId) == -1)
                {
                    sMess = "新增打印记录表[MDI_PRINT]失败！";
                    return -1;
                }

                for (int i = 0; i < dgvOrd.Rows.Count; i++)
                {
                    if (dgvOrd.Rows[i].Cells["SEL"].FormattedValue.ToString().ToUpper() == "TRUE")
                    {
                        DataRow dr = ((DataRowView)dgvOrd.Rows[i].DataBoundItem).Row; //表格排序后行号与表的行号不同
                        string _med_seq = dr["MED_SEQ"].ToString();
                        string _cht_id = dr["CHT_ID"].ToString();
                        string _dept_cde = dr["DEPT_CDE"].ToString();
                        string _bed_cde = dr["BED_CDE"].ToString();
                        string _dt_seq = dr["DT_SEQ"].ToString();
                        string _ord_seq = dr["ORD_SEQ"].ToString();
                        string _prc_cde = dr["PRC_CDE"].ToString();
                        string _cre_dt = dr["CRE_DT"].ToString();

                        if (Imd_Class.Inst_Imd_Rec(_prn_seq, i + 1, "13", _med_seq, _cht_id, _dept_cde, _bed_cde, _ord_seq, "", _prc_cde,
                                         0, 0, 0, "", "", "", "", "", "", _cre_dt, "", "", "", "", _dt_seq) == -1)
                        {
                            sMess = "新增打印明细表[MDI_PRN_REC]失败！";
                            return -1;
                        }
                        string sSql = "update MDI_DLVY set PRN_FLG='Y' where MED_SEQ='" + _med_seq + "'";
                        if (dbAccess.ExecuteNonQuery(CommandType.Text, sSql) == -1)
                        {
                            sMess = "床号：" + dr["BED_CDE"].ToString() + "\r\n" +
                                     dr["PRC_NM"].ToString() + "\r\n\r\n修改打印标志失败！";
                            return -1;
                        }
                        dgvOrd.Rows[i].Cells["PRN_FLG"].Value = "Y";
                    }
                }

                // The label print runs only when the Prn_Lab key under Imd_Ibom reads exactly
                // "true"; otherwise the records and flags are still written and committed, with
                // nothing printed.
                if (Global.ReadIniData("Imd_Ibom", "Prn_Lab", "", Omd_Class.Omd_Class.iniFilePath) == "true")
                {
                    if (Imd_Class.Imd_Prn_Skin(_prn_seq, ref sMess) == -1)
                    {
                        return -1;
                    }
                }
             
                return 0;
            }
            catch (Exception err)
            {
                sMess = err.Message;
                return -1;
            }
        }

        //离开
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The combo boxes are filled in order because the ward list is built from the area combo's
        /// selected value; the first failure shows a message and skips the rest, including
        /// restoring the area.
        /// </summary>
        private void stsm_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            if (Imd_Class.SetComboBox_Dict(cbPrn, "PRN_TYPE") == -1)
            {
                MessageBox.Show("加载打印列表失败！");
                return;
            }
            if (Imd_Class.SetComboBox_Dict_All(cbArea, "OPD_AREA") == -1)
            {
                MessageBox.Show("加载区域列表失败！");
                return;
            }
            if (Imd_Class.SetComboBox_Dept(cbDept, "%", cbArea.SelectedValue.ToString(), "0") == -1)
            {
                MessageBox.Show("加载病区列表失败！");
                return;
            }
            // Restores the area saved by Imd_Stsm_FormClosing.
            string _area_cde = Global.ReadIniData("Imd", "Area_Cde", "", Omd_Class.Omd_Class.iniFilePath);
            Omd_Class.Omd_Class.LocateCombo(cbArea, _area_cde);
        }

        //全选
        private void cbAll_CheckedChanged(object sender, EventArgs e)
        {
            // With no rows there is nothing to tick, and CurrentRow could not be read.
            if (dgvOrd.RowCount == 0)
            {
                return;
            }
            // The current row is remembered and reselected after the loop so the user's place in
            // the grid is kept.
            int row = dgvOrd.CurrentRow.Index;
            for (int i = 0; i < OrdDt.Tables[0].Rows.Count; i++)
            {
                dgvOrd.Rows[i].Cells["SEL"].Value = cbAll.Checked;
            }
            dgvOrd.Rows[row].Selected = true;
        }

        private void tbCht_Id_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            try
            {
                //有条码的直接读取
                if (tbCht_Id.Text.Trim().Length > 9)
                {
                    // Reached only for entries longer than nine characters, which are looked up as
                    // a card number; a match fills chart number and name and skips the finder, and
                    // no match falls through to it.
                    REG_CHT_PAT _Reg_Cht_Id = new REG_CHT_PAT();
                    _Reg_Cht_Id.getByCard(tbCht_Id.Text.Trim());
                    if (!string.IsNullOrEmpty(_Reg_Cht_Id.CHT_ID))
                    {
                        tbCht_Id.Text = _Reg_Cht_Id.CHT_ID;
                        tbPat_Nm.Text = _Reg_Cht_Id.PAT_NM;
                        return;
                    }
                }

                //窗体查找病人
                frmFind.SFindCode _sfindcode = Imd_Class.FindPat(cbDept.SelectedValue.ToString(), tbCht_Id.Text.Trim(),"1");
                // An empty finder result leaves both text boxes as they were; otherwise value 0 is
                // the chart number and value 1 the name.
                if (_sfindcode.RowCount == 0)
                {
                    return;
                }
                tbCht_Id.Text = _sfindcode.m_value[0].ToString();
                tbPat_Nm.Text = _sfindcode.m_value[1].ToString();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message,"查找失败");
            }
        }

        /// <summary>
        /// Unlike the Enter key, a double-click always opens the finder with no card lookup.
        /// </summary>
        private void tbCht_Id_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                frmFind.SFindCode _sfindcode = Imd_Class.FindPat(cbDept.SelectedValue.ToString() , tbCht_Id.Text.Trim(), "1");
                if (_sfindcode.RowCount == 0)
                {
                    return;
                }
                tbCht_Id.Text = _sfindcode.m_value[0].ToString();
                tbPat_Nm.Text = _sfindcode.m_value[1].ToString();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "查找失败");
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchOrd();
        }

        /// <summary>
        /// Rebuilds the ward list for the newly chosen area so ward and area filters stay
        /// consistent.
        /// </summary>
        private void cbArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Imd_Class.SetComboBox_Dept(cbDept, "%", cbArea.SelectedValue.ToString(), "0") == -1)
            {
                MessageBox.Show("加载病区列表失败！");
                return;
            }
        }

        /// <summary>
        /// Saves the area for the next load; a write failure only shows a message and does not stop
        /// the form from closing.
        /// </summary>
        private void Imd_Stsm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Global.WriteIniData("Imd", "Area_Cde", cbArea.SelectedValue.ToString(), Omd_Class.Omd_Class.iniFilePath))
                MessageBox.Show("写入配置文件失败！", "区域");
        }

        private void btnPrn_Bill_Click(object sender, EventArgs e)
        {
            string sMes = "";
            // The transaction wraps the whole of Prn_List, so a failure on any row undoes the
            // earlier rows' inserts and flag updates.
            Global.BeginTrans();
            if (Prn_List(out sMes) == -1)
            {
                Global.RollBackTrans();
                MessageBox.Show(sMes + "打印失败！");
            }
            else
                Global.CommitTrans();
        }

        private void btnPrn_Lbl_Click(object sender, EventArgs e)
        {
            string sMes = "";
            // Same transaction handling as the list print, applied to Prn_Lbl.
            Global.BeginTrans();
            if (Prn_Lbl(out sMes) == -1)
            {
                Global.RollBackTrans();
                MessageBox.Show(sMes + "打印失败！");
            }
            else
                Global.CommitTrans();
        }
    }
}
