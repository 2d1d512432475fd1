/*
 * Gives global access to three factories through static properties. Each property creates its
 * factory on first read and returns that same instance on every later read. The fields are static,
 * so all callers share them without needing a FactoryManager in the scene.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Factories;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class FactoryManager : MonoBehaviour
    {
        /// <summary>
        /// Null until the matching property is first read.
        /// </summary>
        private static ItemHolderFactory _itemHolderFactory;
        private static ItemBaseFactory _itemBaseFactory;
        private static JsonMessageFactory _jsonMessageFactory;

        public static ItemHolderFactory ItemHolderFactory
        {
            get
            {
                if (_itemHolderFactory == null)
                {
                    _itemHolderFactory = new ItemHolderFactory();
                }
                return _itemHolderFactory;
            }
        }

        public static ItemBaseFactory ItemBaseFactory
        {
            get
            {
                if (_itemBaseFactory == null)
                {
                    _itemBaseFactory = new ItemBaseFactory();
                }
                return _itemBaseFactory;
            }
        }

        public static JsonMessageFactory JsonMessageFactory
        {
            get
            {
                if (_jsonMessageFactory == null)
                {
                    _jsonMessageFactory = new JsonMessageFactory();
                }
                return _jsonMessageFactory;
            }
        }

    }
}
