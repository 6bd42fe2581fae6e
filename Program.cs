/*
 * Starts the Windows Forms application, exits if another copy is running, then shows or hides the
 * lock form by the first argument and runs a message loop with no main form.
 */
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
            string ProcName = Application.ProductName;
            // The current process is counted too, so more than one match means another copy is
            // open.
            if (Process.GetProcessesByName(ProcName).Length > 1)
            {
                System.Windows.Forms.MessageBox.Show("Ứng dụng đang chạy, bạn không thể mở thêm nữa.", "Đóng ứng dụng", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                Environment.Exit(0);
            }
            #region Nếu có chạy chế độ ẩn (Silent) thì ẩn đi
            if (paStrings.Length != 0)
            {
                // An exact, case-sensitive Silent after trimming hides the form; other arguments
                // show it.
                if (paStrings[0].Trim() == "Silent")
                {
                    FrmMain.CallFrmLock.Hide();
                }
                else
                    FrmMain.CallFrmLock.Show();
            }
            else
                FrmMain.CallFrmLock.Show();
            #endregion

            // With no form passed in, closing a form does not end this loop.
            Application.Run();
        }
    }
}
