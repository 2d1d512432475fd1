/*
 * Creates items by name through reflection. On the first call it builds a table from name to
 * constructor by creating one instance of every concrete ItemBase type in the item assembly and
 * reading the Name it sets. Later calls invoke the stored constructor, so each call returns a new
 * item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.Factories
{
    /// <summary>
    /// Makes a new item from its Name. The item classes are found once, by the names their
    /// constructors give them.
    /// </summary>
    public class ItemBaseFactory
    {
        /// <summary>
        /// Shared by every factory instance and filled once. A type with no Name, or whose Name is
        /// already taken, is left out, so the first type found keeps the name.
        /// </summary>
        private static Dictionary<string, ConstructorInfo> _constructors;

        public ItemBase GetItem(string name)
        {
            if (_constructors == null)
            {
                _constructors = new Dictionary<string, ConstructorInfo>();
                foreach (var type in typeof(ItemBase).Assembly.GetTypes().Where(t => typeof(ItemBase).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    // A parameterless constructor qualifies, as does one whose parameters all have
                    // defaults; Create passes those defaults.
                    var constructor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().All(p => p.IsOptional));
                    var item = constructor == null ? null : Create(constructor);
                    if (item != null && !string.IsNullOrEmpty(item.Name) && !_constructors.ContainsKey(item.Name))
                    {
                        _constructors[item.Name] = constructor;
                    }
                }
            }
            ConstructorInfo found;
            // A null or unknown name returns null.
            return name != null && _constructors.TryGetValue(name, out found) ? Create(found) : null;
        }

        private static ItemBase Create(ConstructorInfo constructor)
        {
            return (ItemBase)constructor.Invoke(constructor.GetParameters().Select(p => p.DefaultValue).ToArray());
        }
    }
}
