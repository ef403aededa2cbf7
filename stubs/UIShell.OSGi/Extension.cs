// 替身：UIShell.OSGi 插件运行时的扩展（Extension），只含本项目调用的成员
using System.Collections.Generic;
using System.Xml;

namespace UIShell.OSGi
{
    /// <summary>
    /// 插件对某扩展点的贡献，Data 为其 XML 节点
    /// </summary>
    public class Extension
    {
        public List<XmlNode> Data { get; set; } = new List<XmlNode>();
    }
}
