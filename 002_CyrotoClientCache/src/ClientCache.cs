/*
 * Holds process-wide caches in static fields on nested classes, so every caller sees the same data
 * dictionary, cookie container, control registry and data set registry without passing them
 * around. UICollection and DataCollection are string-keyed registries over a Hashtable. Their
 * positional members (the int indexer, RemoveAt, IndexOf, Values, Keys) copy the table's keys or
 * values into a fresh list on each call. Positions come from the Hashtable's enumeration order,
 * which is not insertion order and can shift after any add or remove. Callers should therefore
 * look a position up again after every change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Windows.Forms;

namespace Cyroto.Client.Cache
{
    /// <summary>
    /// 客户端缓存
    /// </summary>
    public class ClientCache
    {
        #region 数据字典缓存
        /// <summary>
        /// 数据字典缓存
        /// </summary>
        public class Dictionary
        {
            /// <summary>
            /// 数据字典
            /// </summary>
            public static DataSet TableStruct
            {
                get { return Dictionary._TableStruct; }
                set { Dictionary._TableStruct = value; }
            }
            /// <summary>
            /// Stays null until some caller assigns TableStruct, so readers must handle a null data
            /// set before the dictionary is loaded.
            /// </summary>
            private static DataSet _TableStruct = null;
        }
        #endregion
        #region 界面缓存
        /// <summary>
        /// 界面缓存
        /// </summary>
        public class ComponentCache
        {
            /// <summary>
            /// One shared instance for the whole process, created once when ComponentCache is first
            /// used.
            /// </summary>
            private static UICollection _UIComponents = new UICollection();
            /// <summary>
            /// 界面集合
            /// </summary>
            public static UICollection UIComponents
            {
                get { return ComponentCache._UIComponents; }
                // Assigning replaces the registry wholesale, so references to the old collection
                // held elsewhere no longer see new additions.
                set { ComponentCache._UIComponents = value; }
            }
        }
        #endregion
        #region 数据缓存
        /// <summary>
        /// 数据缓存
        /// </summary>
        public class DataCache
        {
            /// <summary>
            /// Instances carry no state; everything lives in the static DataCaches field.
            /// </summary>
            public DataCache() { }
            private static DataCollection _DataCaches = new DataCollection();
            /// <summary>
            /// 数据集合
            /// </summary>
            public static DataCollection DataCaches
            {
                get { return DataCache._DataCaches; }
                set { DataCache._DataCaches = value; }
            }
        }
        #endregion
        #region Cookie缓存
        /// <summary>
        /// Cookie缓存
        /// </summary>
        public class CookieCache
        {
            /// <summary>
            /// A single container shared by every caller, so cookies received by one request can be
            /// sent by later requests that use it.
            /// </summary>
            private static System.Net.CookieContainer _Cookies = new System.Net.CookieContainer();
            /// <summary>
            /// Cookie集合
            /// </summary>
            public static System.Net.CookieContainer Cookies
            {
                get { return CookieCache._Cookies; }
                // Replacing the container drops every cookie held by the previous one.
                set { CookieCache._Cookies = value; }
            }
        }
        #endregion
    }
    #region 界面集合
    /// <summary>
    /// 界面集合
    /// </summary>
    public class UICollection
    {
        /// <summary>
        /// 界面集合(是以<控件名称，控件>形式记录的)
        /// </summary>
        private Hashtable hs = new Hashtable();

        public UICollection() { }

        /// <summary>
        /// 清空集合
        /// </summary>
        public void Clear()
        {
            hs.Clear();
        }
        /// <summary>
        /// 向集合中添加一个控件
        /// </summary>
        /// <param name="Key">名称</param>
        /// <param name="value">控件</param>
        /// <returns></returns>
        public Control Add(string Key, Control value)
        {
            // Hashtable.Add throws ArgumentException for a key already present and
            // ArgumentNullException for a null key, so callers re-registering a name should check
            // Contains or Remove first.
            hs.Add(Key, value);
            return value;
        }
        /// <summary>
        /// 向集合中添加一个控件
        /// </summary>
        /// <param name="value">控件</param>
        /// <returns></returns>
        public Control Add(Control value)
        {
            // A fresh GUID key never collides, but the caller is not told the key. The entry can
            // later be reached only by position, by Contains(Control), or through Keys.
            hs.Add(Guid.NewGuid().ToString(), value);
            return value;
        }
        /// <summary>
        /// 从集合中移除某个控件
        /// </summary>
        /// <param name="Key">控件的名称</param>
        public void Remove(string Key)
        {
            // Removing a key that is not present does nothing.
            hs.Remove(Key);
        }
        /// <summary>
        /// 从集合中移除某个控件
        /// </summary>
        /// <param name="Index">控件的序号</param>
        public void RemoveAt(int Index)
        {
            // Reuses the bounds check in the int indexer: an index below zero or at least Count
            // yields null and the method returns without change.
            Control cn = this[Index];
            if (cn == null)
            {
                return;
            }
            // Keys and Values of the same unchanged Hashtable enumerate in matching order.
            // Position Index in the key list therefore names the entry returned by this[Index].
            // Example: with keys enumerated as a, b, c, RemoveAt(1) removes key b.
            ArrayList arr = new ArrayList(hs.Keys);
            object key = arr[Index];
            hs.Remove(key);
        }
        /// <summary>
        /// 判断集合中是否包含某个控件
        /// </summary>
        /// <param name="Key">控件的名称</param>
        /// <returns></returns>
        public bool Contains(string Key)
        {
            return hs.ContainsKey(Key);
        }
        /// <summary>
        /// 判断集合中是否包含某个控件
        /// </summary>
        /// <param name="value">控件的引用</param>
        /// <returns></returns>
        public bool Contains(Control value)
        {
            // Linear scan over all values.
            return hs.ContainsValue(value);
        }
        public Control this[int index]
        {
            get
            {
                // Copies all values on every call, so looping over positions from 0 to Count costs
                // time proportional to the square of Count.
                ArrayList a = new ArrayList(hs.Values);
                if (index >= 0 && a.Count > index)
                {
                    return a[index] as Control;
                }
                else
                {
                    return null;
                }
            }
        }
        public Control this[string name]
        {
            get
            {
                // A missing key gives null rather than throwing.
                return hs[name] as Control;
            }
        }
        public int IndexOf(Control value)
        {
            int index = -1;
            ArrayList keys = new ArrayList(hs.Values);
            for (int i = 0; i < keys.Count; i++)
            {
                Control temp = (Control)keys[i];
                // Control has no == overload, so this matches the same instance only. The first
                // match wins and -1 means absent.
                if (temp == value)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        public int IndexOf(string Key)
        {
            int index = -1;
            ArrayList keys = new ArrayList(hs.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                // Compares the key text with ordinal string equality. The returned position
                // matches the int indexer only while the collection is unchanged.
                string temp = keys[i].ToString();
                if (temp == Key)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        public int Count
        {
            get { return hs.Count; }
        }
        public Control[] Values
        {
            get
            {
                // Returns a new array snapshot; later adds or removes do not alter it, and writing
                // to it does not change the registry.
                ArrayList arr = new ArrayList(hs.Values);
                Control[] cns = new Control[arr.Count];
                for (int i = 0; i < arr.Count; i++)
                {
                    cns[i] = (Control)arr[i];
                }
                return cns;
            }
        }
        public string[] Keys
        {
            get
            {
                // Same order as Values, so Keys[i] is the key of Values[i] for one unchanged
                // collection.
                ArrayList arr = new ArrayList(hs.Keys);
                string[] keys = new string[arr.Count];
                for (int i = 0; i < arr.Count; i++)
                {
                    keys[i] = arr[i].ToString();
                }
                return keys;
            }
        }
    }
    #endregion
    #region 数据集合
    /// <summary>
    /// 数据集合
    /// </summary>
    public class DataCollection
    {
        /// <summary>
        /// 数据集合(以<Key,DataSet>)形式记录的
        /// </summary>
        private Hashtable hs = new Hashtable();

        public DataCollection() { }
        /// <summary>
        /// 清空集合
        /// </summary>
        public void Clear()
        {
            hs.Clear();
        }
        /// <summary>
        /// 向集合中添加一个数据集
        /// </summary>
        /// <param name="Key">名称</param>
        /// <param name="value">数据集</param>
        /// <returns></returns>
        public DataSet Add(string Key, DataSet value)
        {
            // Throws for a duplicate or null key, as in UICollection.Add.
            hs.Add(Key, value);
            return value;
        }
        /// <summary>
        /// 向集合中添加一个数据集
        /// </summary>
        /// <param name="value">数据集</param>
        /// <returns></returns>
        public DataSet Add(DataSet value)
        {
            // Generated GUID key that is not returned to the caller.
            hs.Add(Guid.NewGuid().ToString(), value);
            return value;
        }
        /// <summary>
        /// 从集合中移除某个数据集
        /// </summary>
        /// <param name="Key">数据集的名称</param>
        public void Remove(string Key)
        {
            // Missing keys are ignored.
            hs.Remove(Key);
        }
        /// <summary>
        /// 从集合中移除某个数据集
        /// </summary>
        /// <param name="Index">数据集的序号</param>
        public void RemoveAt(int Index)
        {
            // Out-of-range indexes return null here, and the method then does nothing.
            DataSet cn = this[Index];
            if (cn == null)
            {
                return;
            }
            // Relies on keys and values enumerating in the same order, so arr[Index] is the key of
            // this[Index].
            ArrayList arr = new ArrayList(hs.Keys);
            object key = arr[Index];
            hs.Remove(key);
        }
        /// <summary>
        /// 判断集合中是否包含某个数据集
        /// </summary>
        /// <param name="Key">数据集的名称</param>
        /// <returns></returns>
        public bool Contains(string Key)
        {
            return hs.ContainsKey(Key);
        }
        /// <summary>
        /// 判断集合中是否包含某个数据集
        /// </summary>
        /// <param name="value">数据集的引用</param>
        /// <returns></returns>
        public bool Contains(DataSet value)
        {
            return hs.ContainsValue(value);
        }
        public DataSet this[int index]
        {
            get
            {
                // Copies all values each call; index must be in the range from 0 to Count - 1 or
                // null is returned.
                ArrayList a = new ArrayList(hs.Values);
                if (index >= 0 && a.Count > index)
                {
                    return a[index] as DataSet;
                }
                else
                {
                    return null;
                }
            }
        }
        public DataSet this[string name]
        {
            get
            {
                // A missing key gives null.
                return hs[name] as DataSet;
            }
        }
        public int IndexOf(DataSet value)
        {
            int index = -1;
            ArrayList keys = new ArrayList(hs.Values);
            for (int i = 0; i < keys.Count; i++)
            {
                DataSet temp = (DataSet)keys[i];
                // DataSet has no == overload, so this is a reference comparison. An equal-looking
                // but distinct data set gives -1.
                if (temp == value)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        public int IndexOf(string Key)
        {
            int index = -1;
            ArrayList keys = new ArrayList(hs.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                string temp = keys[i].ToString();
                // Ordinal key comparison; the position is valid only until the next change.
                if (temp == Key)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        public int Count
        {
            get { return hs.Count; }
        }
        public DataSet[] Values
        {
            get
            {
                // Snapshot array in enumeration order.
                ArrayList arr = new ArrayList(hs.Values);
                DataSet[] cns = new DataSet[arr.Count];
                for (int i = 0; i < arr.Count; i++)
                {
                    cns[i] = (DataSet)arr[i];
                }
                return cns;
            }
        }
        public string[] Keys
        {
            get
            {
                // Keys[i] pairs with Values[i] while the collection is unchanged.
                ArrayList arr = new ArrayList(hs.Keys);
                string[] keys = new string[arr.Count];
                for (int i = 0; i < arr.Count; i++)
                {
                    keys[i] = arr[i].ToString();
                }
                return keys;
            }
        }
    }
    #endregion
}
