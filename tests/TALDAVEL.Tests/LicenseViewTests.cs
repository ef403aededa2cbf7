/*
 * Drives the licence dialog as a host would. It shows the dialog, fills its controls and clicks
 * its buttons with PerformClick. It then checks the message texts, the licence copied beside the
 * executable, the LicenseType saved in the application configuration file, and the stamp in
 * windir. The constructor snapshots the configuration file text, and Dispose writes it back,
 * deletes the copied jkrj.lic and removes the temporary windir, so each test starts from the same
 * settings.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using TALDAVEL.PlatformPlugin.Views.License;
using Xunit;

namespace TALDAVEL.Tests
{
    /// <summary>
    /// 授权对话框：像宿主那样显示它并按下其按钮
    /// </summary>
    public class LicenseViewTests : IDisposable
    {
        private readonly string _windir = Host.NewWindir();
        private readonly string _configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
        private readonly string _config;
        private readonly string _copiedLicence = Path.Combine(Application.StartupPath, "jkrj.lic");

        public LicenseViewTests()
        {
            // The configuration is read before any test changes LicenseType, so Dispose can undo
            // SetAppConfig and the dialog's own writes.
            _config = File.ReadAllText(_configFile);
        }

        public void Dispose()
        {
            File.WriteAllText(_configFile, _config);
            File.Delete(_copiedLicence);
            Directory.Delete(_windir, true);
        }

        private static LicenseView Show()
        {
            // The dialog is shown modeless so the test keeps control. The caller owns the view and
            // disposes it.
            LicenseView view = new LicenseView(null, "dlgtz2021", "321", "2x");
            view.Show();
            return view;
        }

        /// <summary>
        /// 程序配置文件中保存的授权方式（Mono 的 RefreshSection 不重读 appSettings，故直接读文件）
        /// </summary>
        private static string LicenseType()
        {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["LicenseType"].Value;
        }

        private static T Find<T>(Form view, string name) where T : Control
        {
            // The search also looks inside nested containers. A name that no control has fails
            // with an index error rather than a null.
            return (T)view.Controls.Find(name, true)[0];
        }

        [Fact]
        public void FileLicenceIsCopiedKeptStampedAndRefused()
        {
            string licence = Path.Combine(_windir, "taldavel.lic");
            File.WriteAllText(licence, "licence");
            using (LicenseView view = Show())
            {
                Find<TextBox>(view, "txtFile").Text = licence;

                // A refused file licence still has effects. The file is copied as jkrj.lic,
                // LicenseType becomes F, and a stamp file named after the test assembly is written
                // to windir, holding Guid.Empty's text. The dialog stays open.
                var texts = Host.AnswerMessageBoxes(() => Find<Button>(view, "btnOk").PerformClick());

                Assert.Equal(new[] { "授权文件验证失败！" }, texts);
                Assert.True(view.Visible);
                Assert.Equal("licence", File.ReadAllText(_copiedLicence));
                Assert.Equal("F", LicenseType());
                Assert.Equal(Guid.Empty.ToString(), File.ReadAllText(Path.Combine(_windir, "TALDAVEL.Tests.TA")));
            }
        }

        [Fact]
        public void OkWithoutAChosenFileShowsTheErrorAndCopiesNothing()
        {
            using (LicenseView view = Show())
            {
                var texts = Host.AnswerMessageBoxes(() => Find<Button>(view, "btnOk").PerformClick());

                // Exactly one box appears, and its text is checked with Contains rather than
                // Equal.
                Assert.Single(texts);
                Assert.Contains("请选择授权文件……", texts[0]);
                Assert.False(File.Exists(_copiedLicence));
                Assert.True(view.Visible);
            }
        }

        [Fact]
        public void CancelCloses()
        {
            // Not in a using block, because the Exit click is expected to dispose the view itself.
            LicenseView view = Show();
            Find<Button>(view, "btnExit").PerformClick();
            Assert.True(view.IsDisposed);
        }

        [Fact]
        public void DongleLicenceIsKeptAndRefused()
        {
            using (LicenseView view = Show())
            {
                // The view is disposed before the new domain reads the configuration file that
                // SetAppConfig wrote.
                view.SetAppConfig("LicenseType", "D");
            }
            // 像下次启动那样在新的应用程序域中读取配置
            AppDomain nextStart = AppDomain.CreateDomain("next start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The callback is a static method with no captured variables, so DoCallBack can
                // run it inside the other domain.
                nextStart.DoCallBack(DongleIsCheckedAndRefused);
            }
            finally
            {
                AppDomain.Unload(nextStart);
            }
        }

        private static void DongleIsCheckedAndRefused()
        {
            using (LicenseView view = Show())
            {
                bool validated = false;
                // DocValidity is replaced by a flag setter, and the test expects the refused
                // dongle check never to call it.
                view.DocValidity = context => validated = true;
                // The dongle option starts checked because the saved type D was read when the
                // dialog opened.
                Assert.True(Find<RadioButton>(view, "checkdog").Checked);

                var texts = Host.AnswerMessageBoxes(() => Find<Button>(view, "btnOk").PerformClick());

                // A refused dongle shows no box, leaves the dialog open and keeps LicenseType as
                // D.
                Assert.Empty(texts);
                Assert.False(validated);
                Assert.True(view.Visible);
                Assert.Equal("D", LicenseType());
            }
        }
    }
}
