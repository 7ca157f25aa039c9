/*
 * Starts the skin-test form, taking an optional first argument as the user id written into print
 * records.
 */
using System;
using System.Windows.Forms;
using Share;

namespace Imd_Stsm
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
                Global.g_UserId = args[0];
            Application.Run(new Imd_Stsm());
        }
    }
}
