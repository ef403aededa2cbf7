/*
 * Holds the two show-type values that decide whether a strip is always visible or visible only
 * under some context.
 */
namespace TALDAVEL.Framework.Core.Consts
{
    public class MenuPageConst
    {
        /// <summary>
        /// ToolStrip\MenuStrip\ContextMenuStrip始终可见的类型
        /// </summary>
        public const string AlwaysShowType = "always";
        /// <summary>
        /// ToolStrip\MenuStrip\ContextMenuStrip在某上下文下可见的类型
        /// </summary>
        public const string CustomShowType = "custom";
    }
}
