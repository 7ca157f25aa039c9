/*
 * A modal pick list over a caller's DataTable: read-only, one whole row selected at a time. The
 * caller reads m_SFindCode after ShowDialog; it stays at RowCount 0 and m_value null unless a row
 * was picked.
 */
using System.Data;
using System.Windows.Forms;

namespace Share
{
    //查找窗体：回车或双击选中一行，Esc 不选退出
    public class frmFind : Form
    {
        public struct SFindCode
        {
            public int RowCount;
            public object[] m_value;
        }

        public SFindCode m_SFindCode = new SFindCode();
        private DataGridView dgvFind = new DataGridView();

        public frmFind(DataTable dt)
        {
            Text = "查找";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(500, 360);
            dgvFind.Dock = DockStyle.Fill;
            dgvFind.ReadOnly = true;
            dgvFind.AllowUserToAddRows = false;
            dgvFind.MultiSelect = false;
            dgvFind.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFind.DataSource = dt;
            // RowIndex -1 is the header row, so double-clicking a column header picks nothing.
            dgvFind.CellDoubleClick += delegate(object sender, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) SelectRow(); };
            Controls.Add(dgvFind);
        }

        /// <summary>
        /// Enter and Esc are taken here before the grid handles them, and true marks the key
        /// consumed; other keys go on as usual.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
                SelectRow();
            else if (keyData == Keys.Escape)
                Close();
            else
                return base.ProcessCmdKey(ref msg, keyData);
            return true;
        }

        private void SelectRow()
        {
            // With no current row, as with an empty table, Enter changes nothing and the window
            // stays open.
            if (dgvFind.CurrentRow == null)
                return;
            m_SFindCode.RowCount = 1;
            // ItemArray follows the table's column order, not the grid's display order.
            m_SFindCode.m_value = ((DataRowView)dgvFind.CurrentRow.DataBoundItem).Row.ItemArray;
            Close();
        }
    }
}
