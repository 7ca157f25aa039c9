/*
 * Holds the path of Config.ini, resolved beside the executable rather than the working folder, and
 * a helper that selects a bound combo item by value.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Omd_Class
{
    public class Omd_Class
    {
        //配置文件，在程序目录下
        public static string iniFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.ini");

        //选中值为 sValue 的项，没有时不动
        public static void LocateCombo(ComboBox cb, string sValue)
        {
            // Only DataRowView items, as from a bound DataTable, are compared; the first match
            // wins.
            foreach (object item in cb.Items)
            {
                DataRowView drv = item as DataRowView;
                if (drv != null && drv[cb.ValueMember].ToString() == sValue)
                {
                    cb.SelectedItem = item;
                    return;
                }
            }
        }
    }
}
