/*
 * Selects XML nodes from extension data by element name and pairs each match with the Extension
 * that supplied it. Names are compared ignoring case under the current culture. Overloads take
 * either one Extension or a sequence of them, and return the matches as single-entry dictionaries
 * or as tuples. The results are deferred LINQ queries, so the filtering runs when the result is
 * enumerated and reads Extension.Data at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using UIShell.OSGi;
// ReSharper disable once CheckNamespace
namespace TALDAVEL.Framework.Core
{
    public class ExtensionParser
    {
        /// <summary>
        /// 扩展数据
        /// </summary>
        /// <param name="extensionNodeName"></param>
        /// <param name="extensions"></param>
        /// <returns></returns>
        public static IEnumerable<Dictionary<XmlNode, Extension>> ParseExtensionData(string extensionNodeName,
            IEnumerable<Extension> extensions)
        {
            // Flattens every extension's Data nodes and keeps the ones whose name matches. Each
            // match is wrapped in its own one-entry dictionary keyed by the node, so an extension
            // with two matching nodes yields two separate dictionaries.
            IEnumerable<Dictionary<XmlNode, Extension>> propertyData =
                (from extension in extensions from xmlNode in extension.Data select new { extension, xmlNode }).Where(
                    e => string.Equals(e.xmlNode.Name, extensionNodeName, StringComparison.CurrentCultureIgnoreCase))
                    .Select(e => new Dictionary<XmlNode, Extension> { { e.xmlNode, e.extension } });
            return propertyData;
        }

        public static IEnumerable<Dictionary<XmlNode, Extension>> ParseExtensionData(string extensionNodeName,
            Extension extension)
        {
            // Same filtering for one extension; each element maps one matching node to that
            // extension.
            IEnumerable<Dictionary<XmlNode, Extension>> propertyData = (from xmlNode in extension.Data
                                                           where string.Equals(xmlNode.Name, extensionNodeName, StringComparison.CurrentCultureIgnoreCase)
                                                           select new Dictionary<XmlNode, Extension> { { xmlNode, extension } });
            return propertyData;
        }

        public static IEnumerable<Tuple<XmlNode, Extension>> GetExtensionTupleList(string extensionNodeName, IEnumerable<Extension> extensions)
        {
            // Item1 is the matching node and Item2 the extension it came from, ordered by
            // extension and then by node.
            var exts = from extension in extensions
                       from xmlNode in extension.Data
                       where string.Equals(xmlNode.Name, extensionNodeName, StringComparison.CurrentCultureIgnoreCase)
                       select new Tuple<XmlNode, Extension>(xmlNode, extension);
            return exts;
        }

        public static IEnumerable<Tuple<XmlNode, Extension>> GetExtensionTupleList(string extensionNodeName, Extension extension)
        {
            var exts = from xmlNode in extension.Data
                       where string.Equals(xmlNode.Name, extensionNodeName, StringComparison.CurrentCultureIgnoreCase)
                       select new Tuple<XmlNode, Extension>(xmlNode, extension);
            return exts;
        }

        public static IEnumerable<XmlNode> GetExtensionPointList(string extensionNodeName, IEnumerable<XmlNode> extensionDatas)
        {
            // Filters bare nodes with no owning extension; for example, name "menu" also keeps a
            // node named "Menu".
            return from xmlNode in extensionDatas where string.Equals(xmlNode.Name, extensionNodeName, StringComparison.CurrentCultureIgnoreCase) select xmlNode;
        }
    }
}
