// 替身：Sentinel 加密狗 Elrozo.Core.SntlAuthorize。总是没有加密狗，读出的信息都为空
using System;

namespace Elrozo.Core.SntlAuthorize
{
    /// <summary>
    /// 加密狗验证结果
    /// </summary>
    public class SntlAuthorizeInfo
    {
        public bool IsItValid { get; set; }

        public string Token { get; set; }
    }

    /// <summary>
    /// 加密狗授权助手
    /// </summary>
    public class SntlAuthorizeHelper
    {
        public SntlAuthorizeHelper(string productid, string version, string exeVersion)
        {
        }

        public SntlAuthorizeInfo Authorize()
        {
            return new SntlAuthorizeInfo { IsItValid = false };
        }

        public string GetCode(string productid, string version, string exeVersion, string token)
        {
            return string.Empty;
        }

        public string GetCoordinate(string productid, string version, string exeVersion, string token)
        {
            return string.Empty;
        }

        public string GetModelInfo(string productid, string version, string exeVersion, string token)
        {
            return string.Empty;
        }

        public DateTime? GetExpirationDate(string productid, string version, string exeVersion, string token)
        {
            return null;
        }
    }
}
