/*
 * Lets other code push a status message and a location text to the main form.
 */
using System.Windows.Forms;

namespace TALDAVEL.Framework.Core.Services
{
    /// <summary>
    /// 扩展点注册的ribbon主窗体的接口
    /// </summary>
    public interface IFormMain
    {
        void SetStateMsg(string pMsg);
        void SetLocationInfo(string pLocation);
    }
}
