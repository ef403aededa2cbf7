/*
 * A dialog for activating the product, either with a chosen license file or with a hardware key.
 * It saves the chosen mode as "F" or "D" under the LicenseType app setting and runs the matching
 * RunIDService2 verification. On success it sets DialogResult to OK and closes. The key path also
 * passes the constructor's context to DocValidity. The dialog reads Code and DocValidity only when
 * OK is pressed, so callers must set them before showing it. The stored LicenseType picks which
 * mode is selected at startup.
 */
using TALDAVEL.PlatformPlugin.Views.License;
using System;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using AuthorizeLibrary;
using Elrozo.Core.Authorize;
using TALDAVEL.Framework.Core.Services;

namespace TALDAVEL.PlatformPlugin.Views.License
{
    public partial class LicenseView : Form
    {
        /// <summary>
        /// These three values are passed unchanged to every Verify call.
        /// </summary>
        private string productID = "";
        string exeVersion = "";
        string authorizefileveesion = "";
        public LicenseView(object context, string productid, string exeVersion, string authorizefileveesion)
        {
            this.productID = productid;
            this.exeVersion = exeVersion;
            this.authorizefileveesion = authorizefileveesion;

            m_context = context;
            // InitializeComponent must come before InitView and the event wiring because both use
            // the controls it creates.
            InitializeComponent();
            TopMost = true;
            InitView();

            checkFile.Click += (sender, e) => SetFile();
            checkdog.Click += (sender, e) => SetDog();

            btnExit.Click += (sender, e) => { Close(); };
            btnOk.Click += (sender, e) =>
            {
                if (checkFile.Checked)
                {
                    // A blank path ends the handler with no message.
                    if (string.IsNullOrWhiteSpace(txtFile.Text))
                        return;
                    try
                    {
                        // Copies the chosen file to jkrj.lic in the startup folder, which the
                        // Verify call below reads.
                        CopyLickey();
                        // The mode is saved before verifying, so it stays stored even if
                        // verification fails.
                        SetAppConfig("LicenseType", "F");
                        #region 创建存放授权码目录
                        var appid = ConfigurationManager.AppSettings.Get("APPID");
                        string windowsPath = Environment.GetEnvironmentVariable("windir");
                        // The marker file in the Windows directory is named APPID plus "." plus
                        // its first two characters: APPID "AB12" gives "AB12.AB". An APPID shorter
                        // than two characters throws, and the catch below shows that error.
                        windowsPath = Path.Combine(windowsPath, appid + string.Format(".{0}", appid.Substring(0, 2)));
                        if (!File.Exists(windowsPath))
                        {
                            // An existing marker file is left untouched.
                            using (StreamWriter sw = new StreamWriter(new FileStream(windowsPath, FileMode.Create, FileAccess.ReadWrite)))
                            {
                                Guid guid = Guid.Empty;
                                sw.Write(guid.ToString());
                            }
                        }
                        #endregion

                        var wininfo = RunIDService2.Instance.Resource;
                        var resource = RunIDService2.Instance.WinInfo;
                        var authorizeHelper = RunIDService2.Instance.authorizeHelper;
                        // Verifies the copied file together with Code; on failure the dialog stays
                        // open after the message.
                        if (!RunIDService2.Instance.Verify(Elrozo.Core.Authorize.AuthorizeType.File, productID, exeVersion, authorizefileveesion, Path.Combine(Application.StartupPath, "jkrj.lic"), Code))
                        {
                            MessageBox.Show("授权文件验证失败！");
                            return;
                        }
                        this.DialogResult = DialogResult.OK;
                        Close();
                    }
                    catch (Exception ex)
                    {
                        // Any exception from copying, saving the config, writing the marker or
                        // verifying is shown, and the dialog stays open.
                        MessageBox.Show( ex.Message);
                    }
                }
                // This is checked separately from the file branch; because the two are radio
                // buttons, normally only one of them is set.
                if (checkdog.Checked)
                {
                    SetAppConfig("LicenseType", "D");
                    // On failure nothing is shown here and the dialog stays open. On success
                    // DocValidity, if set, gets the context before the dialog closes.
                    if (RunIDService2.Instance.Verify(productID, exeVersion, authorizefileveesion))
                    {
                        DocValidity?.Invoke(m_context);
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            };
        }

        private void CopyLickey()
        {
            // Reads the whole file into memory. FileMode.Open throws if the path does not exist,
            // and the OK handler's catch shows that error.
            FileStream fs = new FileStream(txtFile.Text, FileMode.Open);
            byte[] bt = new byte[fs.Length];
            fs.Read(bt, 0, bt.Length);
            fs.Close();
            string StrText = Encoding.Default.GetString(bt);

            // FileMode.Create replaces any existing jkrj.lic.
            FileStream fs2 = new FileStream(Path.Combine(Application.StartupPath, "jkrj.lic"), FileMode.Create);
            byte[] bt2 = Encoding.Default.GetBytes(StrText);
            fs2.Write(bt, 0, bt.Length);
            fs2.Close();
        }
        /// <summary>
        /// Enables the path box and the browse button for file mode; SetDog disables them for key
        /// mode.
        /// </summary>
        private void SetFile()
        {
            txtFile.Enabled = true;
            BtnSeleLicFile.Enabled = true;
        }

        private void SetDog()
        {
            txtFile.Enabled = false;
            BtnSeleLicFile.Enabled = false;
        }

        private void InitView()
        {
            // If the setting is missing or holds any other value, the designer default (file mode
            // checked) stays.
            string Licensetype = GetAppConfig("LicenseType");
            if (Licensetype == "F")
            {
                checkFile.Checked = true;
                SetFile();
            }
            else if (Licensetype == "D")
            {
                checkdog.Checked = true;
                SetDog();
            }
        }

        public void SetAppConfig(string appKey, string appValue)
        {
            // Removing and then adding leaves exactly one entry with the new value, whether or not
            // the key existed. Saving writes the executable's config file. Refreshing the cached
            // appSettings section lets GetAppConfig and ConfigurationManager.AppSettings see the
            // new value at once.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(appKey);
            config.AppSettings.Settings.Add(appKey, appValue);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        public string GetAppConfig(string appKey)
        {
            // Returns null when the key is absent.
            return ConfigurationManager.AppSettings.Get(appKey);
        }

        public string Code { get; set; }

        /// <summary>
        /// Invoked with the constructor's context only after a successful hardware-key
        /// verification.
        /// </summary>
        public Action<object> DocValidity;
        private object m_context;
        private void BtnSeleLicFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "taldavel.lic";
            openFileDialog.Filter = "(*.授权文件)|*.lic";
            // Accepts the choice only when the extension is exactly ".lic". The comparison is
            // case-sensitive, so "X.LIC" is ignored.
            if (openFileDialog.ShowDialog() == DialogResult.OK && Path.GetExtension(openFileDialog.FileName) == ".lic")
            {
                txtFile.Text = openFileDialog.FileName;
            }
        }
    }
}
