// 替身：授权库 Elrozo.Core.Authorize。总是拒绝：没有授权文件能通过，通过后才用到的成员只报告无授权
using System;
using System.Collections.Generic;

namespace Elrozo.Core.Authorize
{
    /// <summary>
    /// 授权方式
    /// </summary>
    public enum AuthorizeType
    {
        File
    }

    /// <summary>
    /// 文件授权助手
    /// </summary>
    public class AuthorizeHelper
    {
        public AuthorizeHelper(AuthorizeType authorizeType, string productid, string exeVersion, string authorizefileveesion, string pPath)
        {
        }

        /// <summary>
        /// 授权时间密文更新时触发（替身从不通过，所以从不触发）
        /// </summary>
        public event Action<string> SetCipherTextTime;

        public bool Authorize()
        {
            return false;
        }

        public bool UpdateLastUpDateTime()
        {
            return false;
        }

        public DateTime? CipherTextParsing(string cipherText)
        {
            return null;
        }

        public string GetLastUpdateTimeCiphertext()
        {
            return string.Empty;
        }

        public List<string> GetAreaCodeList()
        {
            return new List<string>();
        }

        public string GetAreaInfo()
        {
            return string.Empty;
        }

        public string GetAuthorizeModelInfo()
        {
            return string.Empty;
        }

        public DateTime? GetExpirationTime()
        {
            return null;
        }

        public DateTime? GetLastUpdateTime()
        {
            return null;
        }
    }
}
