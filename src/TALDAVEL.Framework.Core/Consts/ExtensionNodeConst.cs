namespace TALDAVEL.Framework.Core.Consts
{
    /// <summary>
    /// Node element names used in extension configuration. Matching uses these literal strings, so
    /// their spelling and case must stay as they are.
    /// </summary>
    public class ExtensionNodeConst
    {
        public const string MenuPage = "MenuPage";
        /// <summary>
        /// 应用菜单AppMenuGroup、Command引用、AppMenuItem、Separator
        /// </summary>
        public const string AppMenuGropu = "AppMenuGroup";
        public const string AppMenuItem = "AppMenuItem";
        /// <summary>
        /// 菜单组
        /// </summary>
        public const string MenuGroup = "MenuGroup";
        /// <summary>
        /// Ribbon菜单项
        /// </summary>
        public const string MenuItem = "MenuItem";
        /// <summary>
        /// 可弹菜单
        /// </summary>
        public const string Menu = "Menu";
        public const string StatusItem = "StatusItem";
        /// <summary>
        /// 配置命令
        /// </summary>
        public const string Command = "Command";
        /// <summary>
        /// 命令类目
        /// </summary>
        public const string Category = "Category";
        /// <summary>
        /// 内容视图（多个同类贡献时，后者替换前者）
        /// </summary>
        public const string View = "View";
        /// <summary>
        /// 编辑器
        /// </summary>
        public const string Editor = "Editor";
        /// <summary>
        /// 菜单之间的分隔符
        /// </summary>
        public const string Separator = "Separator";
        /// <summary>
        /// 注册到某个扩点的贡献者
        /// </summary>
        public const string ViewerContribution = "viewerContribution";
    }
}
