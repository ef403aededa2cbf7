/*
 * Reads the XML manifest named by the first argument, wraps each Extension element on the menus
 * point as an Extension holding its child elements, and prints every menu item's id, name, parent
 * and position. It then opens a LicenseView with no plug-in context and the executable's file
 * version, and prints the dialog result.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml;
using TALDAVEL.Framework.Core;
using TALDAVEL.Framework.Core.Consts;
using TALDAVEL.Framework.Core.Services;
using TALDAVEL.PlatformPlugin.Views.License;
using UIShell.OSGi;

namespace UIShellHost
{
    /// <summary>
    /// 示例宿主：做外壳的那部分，读插件清单的扩展并列出菜单项，再像外壳启动时那样显示授权对话框
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            XmlDocument manifest = new XmlDocument();
            // Running with no argument throws IndexOutOfRangeException here.
            manifest.Load(args[0]);
            var extensions = manifest.SelectNodes("//Extension[@Point='" + ExtensionPointConst.Menus + "']").Cast<XmlNode>()
                .Select(e => new Extension { Data = e.SelectNodes("*").Cast<XmlNode>().ToList() });
            foreach (var item in ExtensionParser.GetExtensionTupleList(ExtensionNodeConst.MenuItem, extensions))
            {
                // The parsed location is a pair whose first item is printed as the parent and
                // second as the position.
                var location = LocationUriParser.ParseLocationUri(item.Item1.Attributes[ExtensionAttributeConst.LocationUri]?.Value);
                Console.WriteLine("{0} {1}: parent={2} position={3}", item.Item1.Attributes[ExtensionAttributeConst.Id]?.Value,
                    item.Item1.Attributes[ExtensionAttributeConst.Name]?.Value, location.Item1, location.Item2);
            }

            object context = null; // 插件上下文由运行时提供，示例宿主没有
            string exeVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            LicenseView view = new LicenseView(context, "dlgtz2021", exeVersion, "2x");
            view.DocValidity = ListenerHelper.Instance.License;
            Console.WriteLine("LicenseView: " + view.ShowDialog());
        }
    }
}
