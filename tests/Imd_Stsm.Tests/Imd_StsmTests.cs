/*
 * Runs the Imd_Stsm form end to end against the database behind dbAccess and a PDF printer. The
 * constructor empties the tables, seeds dictionary, wards, patients, drugs and seven skin-test
 * orders, then opens a fresh form per test. Private controls and handlers are reached by
 * reflection, modal windows are answered by a timer armed before the action, and printed pages are
 * read back as text. Tests run one at a time because they share the database, the ini file and the
 * PDF folder.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Oracle.DataAccess.Client;
using Share;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Imd_Stsm.Tests
{
    //窗体按程序的方式启动，数据库用 stubs/setup 起的 MariaDB，打印到 cups-pdf
    public class Imd_StsmTests : IDisposable
    {
        private readonly Imd_Stsm frm;

        public Imd_StsmTests()
        {
            // Only dictionary ids from 100 up are removed and reseeded, leaving lower entries
            // alone. Drug P1 carries the allergy code PCN, which the grid shows as 青霉素类.
            Sql("delete from sys_dict where dict_id>=100", "delete from ipm_dept", "delete from reg_cht_pat", "delete from vw_mst_prc",
                "delete from opd_drug", "delete from mdi_dlvy", "delete from mdi_print", "delete from mdi_prn_rec",
                "insert into sys_dict values (100,null,'OPD_AREA','区域'),(101,100,'A1','东院'),(102,100,'A2','西院')," +
                "(110,null,'allergy','过敏'),(111,110,'PCN','青霉素类')",
                "insert into ipm_dept values ('W11','内科病区','A1'),('W12','外科病区','A1'),('W21','儿科病区','A2')",
                "insert into reg_cht_pat values ('C0001','张三','6200000000001'),('C0002','李四',null),('C0003','张五',null)",
                "insert into vw_mst_prc values ('P1','青霉素钠','PCN'),('P2','头孢曲松',null)");
            // With every filter at %, only 1, 2, 3 and 7 show: 4 is stopped, 5 is a long-term
            // order already ended, 6 belongs to stock 02, while the short-term order 2 still shows
            // after its end.
            Ord(1, "C0001", "W11", "P1", "L", "N", "N", "01", null);
            Ord(2, "C0002", "W21", "P2", "S", "N", "N", "01", -2);  //临时医嘱已结束仍列出
            Ord(3, "C0001", "W11", "P2", "L", "N", "Y", "01", null); //已打印
            Ord(4, "C0001", "W11", "P2", "L", "Y", "N", "01", null); //已停
            Ord(5, "C0002", "W21", "P1", "L", "N", "N", "01", -1);   //长期医嘱已结束
            Ord(6, "C0003", "W12", "P1", "L", "N", "N", "02", null); //别的药库
            Ord(7, "C0003", "W12", "P2", "L", "N", "N", "01", 3);
            // Order 1 has ORD_SEQ 501 and DT_SEQ 601, so this row gives it the time the list
            // prints in ORD_DT; order 7 has none and prints a blank time.
            Sql("insert into opd_drug values (501, 601, :dt)", new OracleParameter("dt", new DateTime(2026, 12, 10, 8, 30, 0)));
            Global.g_UserId = "9001";
            // The saved area is reset to % so every form starts on 全部, even after a test saved A2.
            Global.WriteIniData("Imd", "Area_Cde", "%", Omd_Class.Omd_Class.iniFilePath);
            frm = new Imd_Stsm();
            // Shown, so the form and its controls are created and loaded as when the program runs
            // it.
            frm.Show();
        }

        public void Dispose()
        {
            frm.Dispose();
        }

        /// <summary>
        /// A -1 means dbAccess caught an exception, so a failed statement stops the test right
        /// there.
        /// </summary>
        private static void Sql(params string[] sSqls)
        {
            foreach (string sSql in sSqls)
                Assert.NotEqual(-1, dbAccess.ExecuteNonQuery(CommandType.Text, sSql));
        }

        private static void Sql(string sSql, params OracleParameter[] prms)
        {
            Assert.NotEqual(-1, dbAccess.ExecuteNonQuery(CommandType.Text, sSql, prms));
        }

        /// <summary>
        /// Bed codes join the ward and the chart id from its fourth character: W11 and C0001 give
        /// W11-01. ORD_SEQ and DT_SEQ are 500 and 600 plus the order number; END_DT is days from
        /// now, so ended or open stays true whenever the test runs.
        /// </summary>
        private static void Ord(int iMedSeq, string sChtId, string sDept, string sPrc, string sOrdType, string sDcFlg, string sPrnFlg, string sStkNo, int? iEndDays)
        {
            Sql("insert into mdi_dlvy (MED_SEQ,CHT_ID,DEPT_CDE,BED_CDE,PRC_CDE,ORD_SEQ,DT_SEQ,ORD_TYPE,SKIN_TEST,DC_FLG,PRN_FLG,STK_NO,STRT_DT,END_DT,CRE_DT) " +
                "values (:med, :cht, :dept, :bed, :prc, :ord, :dt_seq, :ord_type, 'Y', :dc, :prn, :stk, :strt, :end_dt, :cre)",
                new OracleParameter("med", iMedSeq), new OracleParameter("cht", sChtId), new OracleParameter("dept", sDept),
                new OracleParameter("bed", sDept + "-" + sChtId.Substring(3)), new OracleParameter("prc", sPrc), new OracleParameter("ord", 500 + iMedSeq),
                new OracleParameter("dt_seq", 600 + iMedSeq), new OracleParameter("ord_type", sOrdType), new OracleParameter("dc", sDcFlg),
                new OracleParameter("prn", sPrnFlg), new OracleParameter("stk", sStkNo), new OracleParameter("strt", new DateTime(2026, 12, 1, 9, 0, 0)),
                new OracleParameter("end_dt", iEndDays == null ? (object)null : DateTime.Now.AddDays(iEndDays.Value)),
                new OracleParameter("cre", new DateTime(2026, 12, 11, 7, 15, 0)));
        }

        private T Ctl<T>(string sName, Imd_Stsm form = null)
        {
            // Throws if no private field of that name exists, so a renamed control fails here.
            return (T)typeof(Imd_Stsm).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form ?? frm);
        }

        private void Raise(string sHandler, EventArgs e)
        {
            // Handlers get a null sender, so one that reads its sender would fail under this.
            typeof(Imd_Stsm).GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, e });
        }

        private static string[] Texts(ComboBox cb)
        {
            return cb.Items.Cast<object>().Select(o => cb.GetItemText(o)).ToArray();
        }

        private string[] Column(string sName)
        {
            return Ctl<DataGridView>("dgvOrd").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[sName].Value.ToString()).ToArray();
        }

        private static string Scalar(string sSql)
        {
            return string.Join(",", dbAccess.ExecuteDataset(CommandType.Text, sSql, "T").Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        //下一个模态窗体（查找窗、消息框）出现时交给 act
        private static void OnDialog(Action<Form> act)
        {
            // Must be armed before the action: ShowDialog blocks the test in its own message loop,
            // in which this timer keeps ticking every 100 ms until a modal form appears, then
            // stops and hands it over once.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dlg == null)
                    return;
                timer.Stop();
                act(dlg);
            };
            timer.Start();
        }

        private static void Key(Form dlg, Keys key)
        {
            // Calls the window's protected key handler directly, the path frmFind uses for Enter
            // and Esc.
            dlg.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { new Message(), key });
        }

        /// <summary>
        /// Area is set first because changing it reloads the ward list, which would drop a ward
        /// chosen earlier.
        /// </summary>
        private void Search(string sArea, string sDept, string sPrn, string sChtId)
        {
            Ctl<ComboBox>("cbArea").SelectedValue = sArea;
            Ctl<ComboBox>("cbDept").SelectedValue = sDept;
            Ctl<ComboBox>("cbPrn").SelectedValue = sPrn;
            Ctl<TextBox>("tbCht_Id").Text = sChtId;
            Ctl<Button>("btnSearch").PerformClick();
        }

        [Fact]
        public void Start_ListsPrintFlagsAreasAndWards_AndSelectsTheSavedArea()
        {
            Assert.Equal(new[] { "全部", "未打印", "已打印" }, Texts(Ctl<ComboBox>("cbPrn")));
            Assert.Equal(new[] { "全部", "东院", "西院" }, Texts(Ctl<ComboBox>("cbArea")));
            Assert.Equal(new[] { "全部", "内科病区", "外科病区", "儿科病区" }, Texts(Ctl<ComboBox>("cbDept")));

            // A second form must start on the area saved in the ini file.
            Global.WriteIniData("Imd", "Area_Cde", "A2", Omd_Class.Omd_Class.iniFilePath);
            using (Imd_Stsm frm2 = new Imd_Stsm())
            {
                frm2.Show();
                Assert.Equal("A2", Ctl<ComboBox>("cbArea", frm2).SelectedValue);
            }
        }

        [Fact]
        public void AreaChange_ReloadsTheWards()
        {
            Ctl<ComboBox>("cbArea").SelectedValue = "A1";
            Assert.Equal(new[] { "全部", "内科病区", "外科病区" }, Texts(Ctl<ComboBox>("cbDept")));
            Ctl<ComboBox>("cbArea").SelectedValue = "A2";
            Assert.Equal(new[] { "全部", "儿科病区" }, Texts(Ctl<ComboBox>("cbDept")));
        }

        [Fact]
        public void Exit_ClosesAndSavesTheArea()
        {
            Ctl<ComboBox>("cbArea").SelectedValue = "A2";
            Ctl<Button>("btnExit").PerformClick();
            // Either disposed or hidden passes, so the test does not depend on how Close ends the
            // form.
            Assert.True(frm.IsDisposed || !frm.Visible);
            Assert.Equal("A2", Global.ReadIniData("Imd", "Area_Cde", "", Omd_Class.Omd_Class.iniFilePath));
        }

        [Fact]
        public void Search_ShowsTheOpenOrdersThatMatchEveryFilter()
        {
            Search("%", "%", "%", "");
            DataGridView dgv = Ctl<DataGridView>("dgvOrd");
            Assert.Equal(new[] { "SEL", "PRN_FLG", "CHT_ID", "PAT_NM", "BED_CDE", "PRC_NM", "STRT_DT", "ALLERGY_KIND" },
                         dgv.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name).ToArray());
            // Order 3 is already printed and is dropped by the N filter; ward W12 leaves 7, area
            // A2 leaves only 2 in W21, and C0001 restricted to A2 leaves nothing.
            Assert.Equal(new[] { "1", "2", "3", "7" }, OrdersShown());
            Assert.Equal("张三", Column("PAT_NM")[0]);
            Assert.Equal("青霉素钠    皮试液", Column("PRC_NM")[0]);
            Assert.Equal("2026/12/01 09:00:00", Column("STRT_DT")[0]);
            Assert.Equal("青霉素类", Column("ALLERGY_KIND")[0]);

            Search("%", "%", "N", "");
            Assert.Equal(new[] { "1", "2", "7" }, OrdersShown());
            Search("A1", "W12", "%", "");
            Assert.Equal(new[] { "7" }, OrdersShown());
            Search("A2", "%", "%", "");
            Assert.Equal(new[] { "2" }, OrdersShown());
            Search("%", "%", "%", "C0001");
            Assert.Equal(new[] { "1", "3" }, OrdersShown());
            Search("A2", "%", "%", "C0001");
            Assert.Empty(OrdersShown());
        }

        private string[] OrdersShown()
        {
            return Ctl<DataGridView>("dgvOrd").Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)["MED_SEQ"].ToString()).ToArray();
        }

        [Fact]
        public void SelectAll_TicksAndClearsEveryRow()
        {
            Search("%", "%", "%", "");
            Ctl<CheckBox>("cbAll").Checked = true;
            // The SEL column is unbound, so the tick is read from FormattedValue.
            Assert.All(Ctl<DataGridView>("dgvOrd").Rows.Cast<DataGridViewRow>(), r => Assert.Equal("True", r.Cells["SEL"].FormattedValue.ToString()));
            Ctl<CheckBox>("cbAll").Checked = false;
            Assert.All(Ctl<DataGridView>("dgvOrd").Rows.Cast<DataGridViewRow>(), r => Assert.Equal("False", r.Cells["SEL"].FormattedValue.ToString()));
        }

        [Fact]
        public void CardNumber_FillsChartIdAndName()
        {
            Ctl<TextBox>("tbCht_Id").Text = "6200000000001";
            // A card number entered with Return resolves to chart C0001 and its name.
            Raise("tbCht_Id_KeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("C0001", Ctl<TextBox>("tbCht_Id").Text);
            Assert.Equal("张三", Ctl<TextBox>("tbPat_Nm").Text);
        }

        [Fact]
        public void Find_ListsTheMatchingPatientsOfTheWard_AndThePickFillsBoth()
        {
            string[] shown = null;
            OnDialog(dlg =>
            {
                DataGridView dgv = (DataGridView)dlg.Controls[0];
                shown = dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
                // The second row is C0003; Enter copies it into both boxes.
                dgv.CurrentCell = dgv.Rows[1].Cells[0];
                Key(dlg, Keys.Enter);
            });
            Ctl<TextBox>("tbCht_Id").Text = "张";
            Raise("tbCht_Id_KeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { "C0001", "C0003" }, shown);
            Assert.Equal("C0003", Ctl<TextBox>("tbCht_Id").Text);
            Assert.Equal("张五", Ctl<TextBox>("tbPat_Nm").Text);

            // With ward W11 only C0001 matches 张, yet the window still opens; Esc picks nothing,
            // so both boxes keep their earlier text.
            Ctl<ComboBox>("cbDept").SelectedValue = "W11";
            OnDialog(dlg => Key(dlg, Keys.Escape));
            Ctl<TextBox>("tbCht_Id").Text = "张";
            Raise("tbCht_Id_DoubleClick", EventArgs.Empty);
            Assert.Equal("张", Ctl<TextBox>("tbCht_Id").Text);
            Assert.Equal("张五", Ctl<TextBox>("tbPat_Nm").Text);
        }

        [Fact]
        public void Find_WithNoMatch_ShowsNoDialogAndChangesNothing()
        {
            Ctl<TextBox>("tbCht_Id").Text = "9999999999";
            // No patient matches, so no window opens and no OnDialog is armed.
            Raise("tbCht_Id_KeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("9999999999", Ctl<TextBox>("tbCht_Id").Text);
            Assert.Equal("", Ctl<TextBox>("tbPat_Nm").Text);
        }
   
        //cups-pdf 把打印的页写到 ~/PDF
        private static readonly string sPdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        private static string[] Pdfs()
        {
            // No folder yet means no earlier PDFs, so any later file counts as new.
            return Directory.Exists(sPdfDir) ? Directory.GetFiles(sPdfDir, "*.pdf") : new string[0];
        }

        //打印后新写下的 PDF 的文字
        private static string PrintedText(string[] before)
        {
            // Waits up to 300 × 100 ms, 30 seconds, for a new non-empty PDF, then 500 ms more for
            // it to be finished before pdftotext prints its text to standard output.
            for (int i = 0; i < 300 && Pdfs().Except(before).All(f => new FileInfo(f).Length == 0); i++)
                Thread.Sleep(100);
            Thread.Sleep(500);
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + Pdfs().Except(before).FirstOrDefault() + "\" -")
                                      { UseShellExecute = false, RedirectStandardOutput = true });
            string sText = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return sText;
        }

        //未打印的三条按病区床号排序（如点列头），勾前两条
        private void TickTwoOfThree()
        {
            Search("%", "%", "N", "");
            DataGridView dgv = Ctl<DataGridView>("dgvOrd");
            // Sorting by bed gives W11-01, W12-03, W21-02, i.e. orders 1, 7, 2, so the ticks land
            // on 1 and 7 in grid order rather than query order.
            dgv.Sort(dgv.Columns["BED_CDE"], System.ComponentModel.ListSortDirection.Ascending);
            Assert.Equal(new[] { "1", "7", "2" }, OrdersShown());
            dgv.Rows[0].Cells["SEL"].Value = true;
            dgv.Rows[1].Cells["SEL"].Value = true;
        }

        [Fact]
        public void PrintList_WritesTheRecords_FlagsTheTickedOrders_AndPrintsTheList()
        {
            TickTwoOfThree();
            string[] before = Pdfs();
            Ctl<Button>("btnPrn_Bill").PerformClick();
            // Print sequence 1 is the first on an empty MDI_PRINT; type 11 marks a list and 13
            // labels, and the user is the 9001 set in the constructor.
            Assert.Equal("1/11/9001", Scalar("select PRN_SEQ||'/'||PRN_TYPE||'/'||USER_ID from MDI_PRINT"));
            Assert.Equal("1/11/1/C0001/W11-01/P1/2026/12/10 08:30:00,1/11/7/C0003/W12-03/P2/",
                         Scalar("select PRN_SEQ||'/'||PRN_TYPE||'/'||MED_SEQ||'/'||CHT_ID||'/'||BED_CDE||'/'||PRC_CDE||'/'||ORD_DT from MDI_PRN_REC order by ROW_NO"));
            // 1 and 7 are newly flagged and 3 was flagged before; the grid shows Y, Y, N for the
            // rows of 1, 7 and 2.
            Assert.Equal("1,3,7", Scalar("select MED_SEQ from MDI_DLVY where PRN_FLG='Y' order by MED_SEQ"));
            Assert.Equal(new[] { "Y", "Y", "N" }, Column("PRN_FLG"));
            string sText = PrintedText(before);
            Assert.Contains("皮试单", sText);
            Assert.Contains("张三", sText);
            Assert.Contains("张五", sText);
            Assert.Contains("2026/12/10 08:30:00", sText);
            Assert.DoesNotContain("李四", sText);
        }

        [Fact]
        public void PrintLabels_WritesTheRecords_FlagsTheTickedOrders_AndPrintsALabelEach()
        {
            TickTwoOfThree();
            string[] before = Pdfs();
            Ctl<Button>("btnPrn_Lbl").PerformClick();
            Assert.Equal("1/13/9001", Scalar("select PRN_SEQ||'/'||PRN_TYPE||'/'||USER_ID from MDI_PRINT"));
            Assert.Equal("13/1/2026/12/11 07:15:00/601,13/7/2026/12/11 07:15:00/607",
                         Scalar("select PRN_TYPE||'/'||MED_SEQ||'/'||ORD_DT||'/'||DT_SEQ from MDI_PRN_REC order by ROW_NO"));
            Assert.Equal("1,3,7", Scalar("select MED_SEQ from MDI_DLVY where PRN_FLG='Y' order by MED_SEQ"));
            string sText = PrintedText(before);
            // pdftotext ends each page with a form feed, so non-blank pieces count pages: two
            // ticked orders, two labels.
            Assert.Equal(2, sText.Split('\f').Count(s => s.Trim() != ""));
            Assert.Contains("张三", sText);
            Assert.Contains("张五", sText);
        }

        [Fact]
        public void Print_ThatFailsOnTheSecondOrder_SaysSoAndLeavesTheTablesAsTheyWere()
        {
            TickTwoOfThree();
            // A detail row already holding sequence 1, row 2 stops the second detail insert of the
            // run.
            Sql("insert into MDI_PRN_REC (PRN_SEQ, ROW_NO) values (1, 2)"); //第二条明细写不进去
            foreach (string sButton in new[] { "btnPrn_Bill", "btnPrn_Lbl" })
            {
                string sMess = null;
                OnDialog(dlg =>
                {
                    // Every private string field of the message window is joined, so 打印失败 is found
                    // wherever the text is kept.
                    sMess = string.Join("|", dlg.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                                               .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dlg)));
                    dlg.Close();
                });
                Ctl<Button>(sButton).PerformClick();
                Assert.Contains("打印失败", sMess);
                // No print row, only the pre-inserted detail, and only order 3 flagged: the first
                // detail and flags of the failed run must be undone, and the second button starts
                // from the same state.
                Assert.Equal("", Scalar("select PRN_SEQ from MDI_PRINT"));
                Assert.Equal("1", Scalar("select PRN_SEQ from MDI_PRN_REC"));
                Assert.Equal("3", Scalar("select MED_SEQ from MDI_DLVY where PRN_FLG='Y'"));
            }
        }
    }
}
