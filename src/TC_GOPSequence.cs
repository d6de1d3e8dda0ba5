/*
 * Fixed set of GOP frame patterns, each with an id from 0 to 4 and a display name, built once by
 * the static constructor. The instances live in a synchronized SortedList keyed by name, so a name
 * lookup is a key search while an id lookup scans the values. TC_Component.GetDefaultConfig uses
 * the id lookup to turn the component's nGOPSequence into an instance.
 */
using System;
using System.Collections;

namespace WelleRia
{
    /// <summary>
    /// GOPの数を表すクラスです。
    /// </summary>
    [Serializable]
    public sealed class TC_GOPSequence
    {
        private static SortedList _instances;

        static TC_GOPSequence()
        {
            // The synchronized wrapper serializes concurrent access to the list.
            _instances = SortedList.Synchronized(new SortedList());

            TC_GOPSequence sequence;
            sequence = new TC_GOPSequence(0, "Auto");
            _instances.Add(sequence.Name, sequence);
            sequence = new TC_GOPSequence(1, "I");
            _instances.Add(sequence.Name, sequence);
            sequence = new TC_GOPSequence(2, "I P");
            _instances.Add(sequence.Name, sequence);
            sequence = new TC_GOPSequence(3, "I B P");
            _instances.Add(sequence.Name, sequence);
            sequence = new TC_GOPSequence(4, "I B B P");
            _instances.Add(sequence.Name, sequence);
        }
        
        /// <summary>
        /// -1 lasts only until the constructor runs; each instance built here gets an id from 0 to
        /// 4.
        /// </summary>
        private int _id = -1;
        private string _name = string.Empty;
        
        private TC_GOPSequence(int id, string name)
        {
            _id = id;
            _name = name;
        }

        /// <summary>
        /// id に対応する TC_Gop インスタンスを取得します。
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>TC_Gop インスタンス</returns>
        public static TC_GOPSequence GetInstance(int id)
        {
            // Returns null for an id outside 0 to 4.
            foreach (TC_GOPSequence item in _instances.Values)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 名前に対応する TC_Gop インスタンスを取得します。
        /// </summary>
        /// <param name="name">TC_Gop の名前</param>
        /// <returns>TC_Gop インスタンス</returns>
        public static TC_GOPSequence GetInstance(string name)
        {
            // The non-generic SortedList indexer yields null for a missing key, so an unknown name
            // gives null rather than an exception.
            return _instances[name] as TC_GOPSequence;
        }

        /// <summary>
        /// 全部の TC_Gop インスタンスの配列を取得します。
        /// </summary>
        /// <returns>TC_Gop インスタンスの配列</returns>
        public static TC_GOPSequence[] GetInstances()
        {
            // The array follows the list's name order, not id order.
            TC_GOPSequence[] array = new TC_GOPSequence[_instances.Values.Count];
            _instances.Values.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// Idを取得します。
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Nameを取得します。
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }
    }
}
