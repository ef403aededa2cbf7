using TALDAVEL.Framework.Core.Managers;
using System.Windows.Forms;

namespace TALDAVEL.Framework.Core.Services
{
    /// <summary>
    /// Instance is the platform's main form. InitUI takes its startup arguments as an untyped
    /// object.
    /// </summary>
    public interface IPlatformService
    {
        /// <summary>
        /// 平台提供的主窗体
        /// </summary>
        Form Instance { get; }

        /// <summary>
        /// 做一些初始化的基础服务
        /// </summary>
        void InitService();

        /// <summary>
        /// 初始化平台的UI
        /// </summary>
        void InitUI(object args);
    }
}
