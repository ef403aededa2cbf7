/*
 * Checks three framework helpers against fixed inputs. Extension XML nodes are picked by element
 * name, location URIs are split into a parent and a position, and a manager keeps an ordered list
 * of items. Extensions are built in memory from XML text, so no plugin runtime is needed, and no
 * test shares state with another.
 */
using System;
using System.Linq;
using System.Xml;
using TALDAVEL.Framework.Core;
using TALDAVEL.Framework.Core.Managers;
using UIShell.OSGi;
using Xunit;

namespace TALDAVEL.Tests
{
    public class FrameworkCoreTests
    {
        /// <summary>
        /// Wraps the fragment in one root element so LoadXml accepts several sibling nodes, then
        /// hands the root's child nodes to the extension as its data.
        /// </summary>
        private static Extension NewExtension(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<Extension>" + xml + "</Extension>");
            return new Extension { Data = document.DocumentElement.ChildNodes.Cast<XmlNode>().ToList() };
        }

        [Fact]
        public void ExtensionParserPicksNodesOfANameIgnoringCaseWithTheirExtension()
        {
            Extension first = NewExtension("<MenuItem Id='A' /><Command Id='B' />");
            Extension second = NewExtension("<menuitem Id='C' />");
            Extension[] extensions = { first, second };

            // The lowercase menuitem of the second extension still matches, so the lookup ignores
            // case, while Command B is dropped. Each result pairs one node with the extension it
            // came from, in extension order: A then C.
            var dictionaries = ExtensionParser.ParseExtensionData("MenuItem", extensions).ToList();
            Assert.Equal(new[] { "A", "C" }, dictionaries.Select(d => d.Keys.Single().Attributes["Id"].Value));
            Assert.Equal(new[] { first, second }, dictionaries.Select(d => d.Values.Single()));
            var tuples = ExtensionParser.GetExtensionTupleList("MENUITEM", extensions).ToList();
            Assert.Equal(new[] { "A", "C" }, tuples.Select(t => t.Item1.Attributes["Id"].Value));
            Assert.Equal(new[] { first, second }, tuples.Select(t => t.Item2));

            // The single-extension overloads and the node-list form make the same picks. A name
            // that no node has gives an empty result rather than an error.
            Assert.Same(second, ExtensionParser.ParseExtensionData("MenuItem", second).Single().Values.Single());
            Assert.Equal("A", ExtensionParser.GetExtensionTupleList("menuItem", first).Single().Item1.Attributes["Id"].Value);
            Assert.Equal("B", ExtensionParser.GetExtensionPointList("command", first.Data).Single().Attributes["Id"].Value);
            Assert.Empty(ExtensionParser.GetExtensionTupleList("View", extensions));
        }

        /// <summary>
        /// The parent is the text after the slash and before '?'. The position is the value after
        /// '=', and it is empty when there is no query, no '=' or no value. Empty input gives two
        /// empty strings.
        /// </summary>
        [Theory]
        [InlineData("ExtPoint.Menus/GroupA?after=CmdB", "GroupA", "CmdB")]
        [InlineData("ExtPoint.Menus/GroupA", "GroupA", "")]
        [InlineData("ExtPoint.Menus/GroupA?after", "GroupA", "")]
        [InlineData("GroupA?", "GroupA", "")]
        [InlineData("", "", "")]
        public void LocationUriGivesParentAndPosition(string locationUri, string parent, string position)
        {
            Assert.Equal(Tuple.Create(parent, position), LocationUriParser.ParseLocationUri(locationUri));
        }

        /// <summary>
        /// An empty subclass, so every behaviour tested below comes from
        /// AbstractManager&lt;string&gt; itself.
        /// </summary>
        private class CommandManager : AbstractManager<string>
        {
        }

        [Fact]
        public void ManagerKeepsItsItems()
        {
            IManager<string> manager = new CommandManager();
            manager.Add("a");
            manager.AddRange(new[] { "b", "cc", "dd" });
            manager.Insert(0, "z");
            manager.Remove("b");
            // Trace: Add and AddRange give a,b,cc,dd. Insert(0,"z") gives z,a,b,cc,dd, and
            // Remove("b") gives z,a,cc,dd. RemoveAll then drops cc and dd and returns 2, leaving
            // z,a, and setting index 1 gives z,y.
            Assert.Equal(2, manager.RemoveAll(item => item.Length == 2));
            manager[1] = "y";
            Assert.Equal(new[] { "z", "y" }, manager.GetAll());
            Assert.Equal("y", manager[1]);
            Assert.Equal("z", manager.Find(item => item != "y"));
            Assert.Equal(new[] { "z", "y" }, manager.FindAll(item => item.Length == 1));
            Assert.Equal(1, manager.IndexOf("y"));
            Assert.Equal(2, manager.GetCount());
            manager.Clear();
            Assert.Equal(0, manager.GetCount());
            manager.Add("x");
            // After Dispose the manager holds no items, even though x was added after Clear.
            manager.Dispose();
            Assert.Empty(manager.GetAll());
        }
    }
}
