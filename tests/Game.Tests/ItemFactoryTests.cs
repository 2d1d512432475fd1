/*
 * Checks the item factories. Every item name literal that the game's sources pass to a factory, or
 * give as an initial or packing item, must resolve to an item with that exact name. An unknown
 * name gives null, and each call builds a fresh item.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Models;
using Xunit;

namespace Game.Tests
{
    public class ItemFactoryTests : GameTest
    {
        // Every item name that the game's code asks the factories for, found in its sources.
        public static IEnumerable<object[]> NamesAskedFor()
        {
            // Walks up from the test output directory to the first ancestor that holds src, the
            // game's source tree.
            var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "src"))) dir = dir.Parent;
            // Group 1 captures the quoted name after GetItem(, new AmountItem(, InitialItems[ or
            // PackingItem =. Only string literals are matched, not names built at run time;
            // Distinct and OrderBy give each name once, in a stable order.
            var asked = new Regex(@"(?:GetItem\(|new AmountItem\(|InitialItems\[|PackingItem = )""([^""]+)""");
            return Directory.GetFiles(Path.Combine(dir.FullName, "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => asked.Matches(File.ReadAllText(f)).Select(m => m.Groups[1].Value))
                .Distinct().OrderBy(n => n).Select(n => new object[] { n });
        }

        [Theory]
        [MemberData(nameof(NamesAskedFor))]
        public void EveryItemNameTheGameAsksForResolves(string name)
        {
            var item = FactoryManager.ItemBaseFactory.GetItem(name);
            Assert.NotNull(item);
            Assert.Equal(name, item.Name);
        }

        [Fact]
        public void AnUnknownNameGivesNullAndEachCallANewItem()
        {
            Assert.Null(FactoryManager.ItemBaseFactory.GetItem("No such item"));
            // The third argument sets the current durability to 40. Without it the item starts at
            // its full Durability.
            var first = FactoryManager.ItemHolderFactory.GetItem("Stone Hatchet", 1, 40);
            var second = FactoryManager.ItemHolderFactory.GetItem("Stone Hatchet");
            Assert.Equal(40, first.Item.CurrentDurability);
            Assert.Equal(second.Item.Durability, second.Item.CurrentDurability);
        }
    }
}
