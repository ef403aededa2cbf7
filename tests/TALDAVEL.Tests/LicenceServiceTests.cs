/*
 * Runs the licence services against refusing authorisation libraries and checks what users see:
 * message box texts, return values, and stamp values in the working folder and windir. xUnit
 * builds a new instance per test, so each test gets a fresh windir from its field initialiser.
 * Dispose restores the working folder and deletes that windir, so stamps from one test do not
 * reach the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Elrozo.Core.Authorize;
using TALDAVEL.Framework.Core.Services;
using Xunit;

namespace TALDAVEL.Tests
{
    public class LicenceServiceTests : IDisposable
    {
        private readonly string _windir = Host.NewWindir();
        private readonly string _workingFolder = Environment.CurrentDirectory;

        public void Dispose()
        {
            Environment.CurrentDirectory = _workingFolder;
            Directory.Delete(_windir, true);
        }

        [Fact]
        public void UpdateLicIsFalseBeforeAnyCheckAndWhenRefused()
        {
            // UpdateLic gives false before any Verify call, and also after a refused Verify that
            // did create the helper.
            Assert.False(RunIDService2.Instance.UpdateLic());
            string licence = Path.Combine(_windir, "jkrj.lic");
            File.WriteAllText(licence, "licence");
            // Message boxes are answered so the modal box does not block the test. Their texts are
            // ignored here.
            Host.AnswerMessageBoxes(() => Assert.False(RunIDService2.Instance.Verify(AuthorizeType.File, "dlgtz2021", "321", "2x", licence)));
            Assert.NotNull(RunIDService2.Instance.authorizeHelper);
            Assert.False(RunIDService2.Instance.UpdateLic());
        }

        [Fact]
        public void VerifyWithoutTheLicenceFileSaysSo()
        {
            // The licence path is never written, so exactly one box appears, and it carries the
            // missing-file text.
            var texts = Host.AnswerMessageBoxes(() => Assert.False(RunIDService2.Instance.Verify(AuthorizeType.File, "dlgtz2021", "321", "2x", Path.Combine(_windir, "jkrj.lic"))));
            Assert.Equal(new[] { "未找到有效的授权文件！" }, texts);
        }

        [Fact]
        public void ListenerChecksAtOnceAndAtEachTickThenRaisesChanged()
        {
            int changed = 0;
            EventHandler onChanged = (sender, e) => changed++;
            ListenerHelper.Instance.Changed += onChanged;
            try
            {
                var texts = Host.AnswerMessageBoxes(() =>
                {
                    // Right after License(null) the event has not fired. Pumping messages with
                    // DoEvents lets the listener's timer tick. The 30-second limit keeps a
                    // listener that never raises Changed from hanging the test.
                    ListenerHelper.Instance.License(null);
                    Assert.Equal(0, changed);
                    Stopwatch watch = Stopwatch.StartNew();
                    while (changed == 0 && watch.Elapsed < TimeSpan.FromSeconds(30))
                    {
                        Application.DoEvents();
                    }
                });
                // One refusal text comes from the check made at once and one from the tick, and
                // Changed is raised exactly once.
                Assert.Equal(new[] { "未读取到加密狗数据：授权失败", "未读取到加密狗数据：授权失败" }, texts);
                Assert.Equal(1, changed);
            }
            finally
            {
                // ListenerHelper.Instance outlives this test, so the handler is removed even when
                // an assertion fails.
                ListenerHelper.Instance.Changed -= onChanged;
            }
        }

        [Fact]
        public void NativeEngineRefusesAndHasNoLicenceToRead()
        {
            string licName = Path.GetRandomFileName() + ".lic";
            // The random name is resolved against the application base directory, so the same
            // licence is checked both absent and present. The finally block removes it.
            string licPath = AppDomain.CurrentDomain.BaseDirectory + licName;
            Assert.False(RunIDService.Verify("dlgtz2021", "2x", licName));
            File.WriteAllText(licPath, "licence");
            try
            {
                Assert.False(RunIDService.Verify("dlgtz2021", "2x", licName));
                // After a refused check, each read throws a plain Exception whose message starts
                // with the same prefix.
                Assert.StartsWith("读取授权信息失败:", Assert.Throws<Exception>(() => RunIDService.VerifyModel("P", "M")).Message);
                Assert.StartsWith("读取授权信息失败:", Assert.Throws<Exception>(() => RunIDService.GetCode()).Message);
                Assert.StartsWith("读取授权信息失败:", Assert.Throws<Exception>(() => RunIDService.GetCoordinate()).Message);
                Assert.False(RunIDService.Setline(IntPtr.Zero, DateTime.Now.ToString("yyyyMMddHHmmss")));
                RunIDService.Dispose();
            }
            finally
            {
                File.Delete(licPath);
            }
        }

        [Fact]
        public void StampsRoundTripThroughTheWorkingFolderAndWindir()
        {
            // Moving the working folder into the fresh windir keeps the stamps in the test's own
            // directory. GetInfo is empty before anything is written, and a WriteResource value
            // reads back unchanged.
            Environment.CurrentDirectory = _windir;
            Assert.Equal("", RunIDService.GetInfo());
            RunIDService.WriteResource("20261210");
            Assert.Equal("20261210", RunIDService.ReadResource());

            // A value set on Resource is expected back through Resource, WinInfo and
            // RunIDService.GetInfo alike.
            RunIDService2.Instance.Resource = "cipher";
            Assert.Equal("cipher", RunIDService2.Instance.Resource);
            Assert.Equal("cipher", RunIDService2.Instance.WinInfo);
            Assert.Equal("cipher", RunIDService.GetInfo());
        }
    }
}
