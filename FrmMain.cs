/*
 * Shows one settings window that edits the configuration held by Common (provider, API account,
 * series, template and rounding digits), starts the local HTTP API at UrlApi and keeps a
 * newest-first list of messages. The window is a lazily built singleton. The first read of
 * CallFrmLock or Frm runs the constructor, which loads the configuration, fills the controls from
 * it, wires the save handlers, creates the handle and only then starts the API. UpdateMessage
 * posts to the thread that built the window, so that thread must run a message loop for messages
 * to appear.
 */
using System;
using System.Windows.Forms;

namespace ConnectInvoice
{
    public class FrmMain : Form
    {
        /// <summary>
        /// Address the API host listens on; the test fixture's HttpClient uses it as its base
        /// address too.
        /// </summary>
        public static readonly string UrlApi = "http://localhost:8089/";

        private static readonly object _lock = new object();
        private static FrmMain _frm;

        private readonly ListBox lstMessage = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
        private readonly ComboBox cboInvoiceService = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtUrl = new TextBox(), txtUserName = new TextBox(), txtMaSoThue = new TextBox(),
            txtKyHieu = new TextBox(), txtTemplateCode = new TextBox(), txtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox chkIsToken = new CheckBox { Text = "Dùng token", AutoSize = true };
        private readonly NumericUpDown numSoLuong = new NumericUpDown(), numDonGia = new NumericUpDown(), numTienThue = new NumericUpDown(),
            numTongTienTruocThue = new NumericUpDown(), numTongTienSauThue = new NumericUpDown(), numTienChietKhau = new NumericUpDown();

        /// <summary>
        /// The lock makes concurrent first reads build a single window. The thread that reads first
        /// owns it, and the handle creation and API start run inside the lock.
        /// </summary>
        public static FrmMain CallFrmLock
        {
            get
            {
                lock (_lock)
                {
                    if (_frm == null)
                        _frm = new FrmMain();
                    return _frm;
                }
            }
        }

        public static FrmMain Frm => CallFrmLock;

        private FrmMain()
        {
            Text = Common.AppCode + " " + Common.VersionCode;
            Width = 640;
            Height = 720;

            Common.LoadCauHinh();
            var cauHinh = Common._CauHinh;
            cboInvoiceService.Items.AddRange(new object[] { Common.InvoiceService_Viettel, Common.InvoiceService_Win, Common.InvoiceService_M, Common.InvoiceService_Viet, Common.InvoiceService_MatBao });
            // The saved provider is selected before the handler below is attached, so loading it
            // does not save it again.
            cboInvoiceService.SelectedItem = cauHinh.InvoiceService;
            cboInvoiceService.SelectedIndexChanged += (s, e) =>
            {
                Common.SaveCauHinh((string)cboInvoiceService.SelectedItem);
                UpdateMessage(DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - Đã lưu nhà cung cấp " + cboInvoiceService.SelectedItem);
            };
            txtUrl.Text = cauHinh.Url;
            txtUserName.Text = cauHinh.UserName;
            txtPassword.Text = cauHinh.Password;
            txtMaSoThue.Text = cauHinh.MaSoThue;
            txtKyHieu.Text = cauHinh.KyHieu;
            txtTemplateCode.Text = cauHinh.TemplateCode;
            chkIsToken.Checked = cauHinh.IsToken;
            // These boxes keep NumericUpDown's default 0 to 100 range, so a saved digit count
            // outside it throws on assignment.
            numSoLuong.Value = cauHinh.SoLuong;
            numDonGia.Value = cauHinh.DonGia;
            numTienThue.Value = cauHinh.TienThue;
            numTongTienTruocThue.Value = cauHinh.TongTienTruocThue;
            numTongTienSauThue.Value = cauHinh.TongTienSauThue;
            numTienChietKhau.Value = cauHinh.TienChietKhau;

            var btnLuu = new Button { Text = "Lưu cấu hình", AutoSize = true };
            btnLuu.Click += (s, e) =>
            {
                // Saves every field except the provider, which the list box saves on its own. The
                // int casts lose nothing because the boxes show no decimals.
                Common.SaveCauHinh(txtUrl.Text, txtUserName.Text, txtPassword.Text, txtMaSoThue.Text, txtKyHieu.Text, chkIsToken.Checked, txtTemplateCode.Text,
                    (int)numSoLuong.Value, (int)numDonGia.Value, (int)numTienThue.Value, (int)numTongTienTruocThue.Value, (int)numTongTienSauThue.Value, (int)numTienChietKhau.Value);
                UpdateMessage(DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - Đã lưu cấu hình");
            };

            var tblCauHinh = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            // The two-column table fills row by row, so each call adds one label and control pair;
            // an empty label keeps the pairs aligned.
            void AddRow(string label, Control control)
            {
                tblCauHinh.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
                control.Dock = DockStyle.Fill;
                tblCauHinh.Controls.Add(control);
            }
            AddRow("Nhà cung cấp", cboInvoiceService);
            AddRow("Đường dẫn API", txtUrl);
            AddRow("Tài khoản", txtUserName);
            AddRow("Mật khẩu", txtPassword);
            AddRow("Mã số thuế", txtMaSoThue);
            AddRow("Ký hiệu", txtKyHieu);
            AddRow("Mẫu hóa đơn", txtTemplateCode);
            AddRow("", chkIsToken);
            AddRow("Làm tròn số lượng", numSoLuong);
            AddRow("Làm tròn đơn giá", numDonGia);
            AddRow("Làm tròn tiền thuế", numTienThue);
            AddRow("Làm tròn tổng tiền trước thuế", numTongTienTruocThue);
            AddRow("Làm tròn tổng tiền sau thuế", numTongTienSauThue);
            AddRow("Làm tròn tiền chiết khấu", numTienChietKhau);
            AddRow("", btnLuu);
            // Docking is laid out from the last added control, so the table takes the top edge
            // first and the list fills what remains.
            Controls.Add(lstMessage);
            Controls.Add(tblCauHinh);

            // BeginInvoke needs a handle, and the window may never be shown (the test fixture
            // hides it), so the handle is forced before the first message.
            CreateHandle();
            new AppHost().Init().Start(UrlApi);
            UpdateMessage(DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " - API: " + UrlApi);
        }

        /// <summary>
        /// Returns without waiting for the insert; index 0 puts the newest message on top.
        /// </summary>
        public void UpdateMessage(string message)
        {
            BeginInvoke(new Action(() => lstMessage.Items.Insert(0, message)));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            Application.Exit();
        }
    }
}
