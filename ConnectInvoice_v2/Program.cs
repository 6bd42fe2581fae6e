/*
 * Starts the desktop host. It refuses to run a second copy, shows or hides CallFrmLock depending
 * on a Silent argument, and then runs a message loop without a main form.
 */
using FrmInvoice;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ConnectInvoice
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(params string[] paStrings)
        {  
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var productName = Application.ProductName; 
            // The current process matches itself, so more than one match means another copy with
            // this product name is running. That case shows an error and exits with code 0.
            if (Process.GetProcessesByName(productName).Length > 1)
            {
                MessageBox.Show("Ứng dụng đã được mở từ trước.", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            } 
            if (paStrings.Length != 0)
            {
                // Only a first argument equal to Silent after trimming starts hidden. Any other
                // argument, or none, shows CallFrmLock.
                if (paStrings[0].Trim() == "Silent")
                {
                    CallFrmLock.Hide();
                }
                else
                    CallFrmLock.Show();
            }
            else
                CallFrmLock.Show();
            // Application.Run with no form keeps the message loop alive until Application.Exit is
            // called or the process ends.
            Application.Run();
        }
    }
}
