/*
 * A single shared instance re-runs a license check on a Windows Forms timer every 15 seconds and
 * raises Changed after each tick. License stops the timer, runs the check, and restarts the timer
 * in finally, so the timer runs again after each call whatever the check's outcome. The
 * constructor only configures the timer, so ticks begin after the first call to License. A failed
 * check shows a message box instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using Elrozo.Core.Authorize;
using System.Configuration;

namespace TALDAVEL.Framework.Core.Services
{
  public class ListenerHelper
    {
        private Timer timer;
        /// <summary>
        /// Created when the type is initialised; the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static readonly ListenerHelper ListenerInstance = new ListenerHelper();
        public static ListenerHelper Instance
        {
            get { return ListenerInstance; }
        }

        /// <summary>
        /// Raised with null sender and args after every tick's check, whether that check passed or
        /// not.
        /// </summary>
        public event EventHandler Changed;
        private ListenerHelper()
        {
            timer = new Timer();
            // 15000 ms is 15 seconds; Tick is raised through the UI message loop.
            timer.Interval = 15000;
            timer.Tick += new EventHandler(Timer_Tick);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            ListenerChange(null);
        }

        private void ListenerChange(object obj)
        {
                License(obj);
                Changed?.Invoke(null, null);
        }
        /// <summary>
        /// Returns true only when QuickCheckAuthorization reports IsItValid for a version string
        /// built from this assembly's file. An invalid result is turned into an exception so that
        /// it and any lookup failure end in the same message box and a false return.
        /// </summary>
        private bool ValidityVerification(object context)
        {
            try
            {
                var type = ConfigurationManager.AppSettings.Get("LicenseType");
                var assemblyGuid = ((GuidAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(GuidAttribute))).Value;
                if (!AuthorizeLibrary.AuthorizeHelper.QuickCheckAuthorization
                    ("dlgtz2021", "2x", GetVersion(Assembly.GetExecutingAssembly().Location)).IsItValid)
                {
                    throw new Exception("授权失败");
                }
                
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("未读取到加密狗数据："+ex.Message);
            }
            return false;
        }
        private string GetVersion(string fileName)
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fileName);
            // Joins major, minor and build with no separators: product version 2.1.5 gives "215"
            // and 1.12.0 gives "1120".
            return string.Format("{0}{1}{2}", versionInfo.ProductMajorPart, versionInfo.ProductMinorPart, versionInfo.ProductBuildPart);
        }

        public void License(object context)
        {
            try
            {
                // Stopping first keeps a slow check, such as one waiting on a message box, from
                // letting further ticks pile up.
                timer.Stop();
                ValidityVerification(context);
            }
            catch (Exception)
            {

            }
            finally
            {
                timer.Start();
            }
        }

        private void Dispose()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
        }
    }
}
