namespace TALDAVEL.Framework.Core.Consts
{
    /// <summary>
    /// Extension point IDs. Every value carries the "ExtPoint." prefix, so lookups must use the
    /// full string rather than the short name.
    /// </summary>
    public class ExtensionPointConst
    {
        /// <summary>
        /// 菜单扩展点
        /// </summary>
        public const string Menus = "ExtPoint.Menus";
        /// <summary>
        /// ribbon应用菜单
        /// </summary>
        public const string AppMenus = "ExtPoint.AppMenus";
        /// <summary>
        /// 地图控件工具Bar
        /// </summary>
        public const string MapTools = "ExtPoint.MapTools";
        /// <summary>
        /// 地图控件工具Bar
        /// </summary>
        public const string PageLayoutTools = "ExtPoint.PageLayoutTools";
        /// <summary>
        /// 资源文件目录树右键（未使用）
        /// </summary>
        public const string CatalogContextMenus = "ExtPoint.CatalogContextMenus";
    }
}
