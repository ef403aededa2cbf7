using UIShell.OSGi;

namespace TALDAVEL.Framework.Core
{
    /// <summary>
    /// 插件实体基类
    /// </summary>
    public class BaseExtensionEntity
    {
        /// <summary>
        /// 扩展提供者插件
        /// </summary>
        public IBundle Bundle { get; set; }
        /// <summary>
        /// 扩展点的ID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 扩展点的名称
        /// </summary>
        public string Name { get; set; }
    }
}
