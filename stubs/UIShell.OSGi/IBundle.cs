// 替身：UIShell.OSGi 插件运行时的插件（IBundle），本项目只把它作为类型使用
namespace UIShell.OSGi
{
    /// <summary>
    /// 插件
    /// </summary>
    public interface IBundle
    {
    }
}
