// 替身：授权库 AuthorizeLibrary。快速检查总是拒绝
namespace AuthorizeLibrary
{
    /// <summary>
    /// 授权检查结果
    /// </summary>
    public class AuthorizeInfo
    {
        public bool IsItValid { get; set; }
    }

    /// <summary>
    /// 授权助手
    /// </summary>
    public class AuthorizeHelper
    {
        public static AuthorizeInfo QuickCheckAuthorization(string productid, string version, string exeVersion)
        {
            return new AuthorizeInfo { IsItValid = false };
        }
    }
}
