/*
 * Stores named LIS values behind the non-generic IDictionary interface, keeping them in an ordered
 * list of BriefLisField entries rather than a hash table. Entries stay in insertion order, and
 * AddWithoutCheck lets one name occur more than once, which a real dictionary would refuse. Every
 * key operation scans the list and compares names with string equality. The indexer reads or
 * replaces the first field with a name, Contains looks for any such field, and Remove deletes
 * every one. BriefLisSegmentEnumerator keeps a reference to the segment and reads fields by
 * position through GetField on each access, so changes to the segment during enumeration show up
 * on the next read instead of breaking the enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// LIS协议段.
    /// </summary>
    /// <remarks>
    /// LIS协议段本质上是一个字典.
    /// </remarks>
    internal class BriefLisSegment : IDictionary
    {
        #region Def Instance Fields
        /// <summary>
        /// This list is the segment's only state. Its order is the order in which fields were
        /// added, and a field replaced through the indexer setter keeps its position.
        /// </summary>
        List<BriefLisField> fields = new List<BriefLisField>();
        #endregion

        #region Constructors
        #endregion

        #region Queries
        /// <summary>
        /// 这个对象的同步根.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// 指示对这个字典的访问是否同步（线程安全）.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 是否为只读字典.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 是否为固定大小的字典.
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 指出是否包含指定 key 的条目.
        /// </summary>
        /// <param name="key">要查找的字段的名称.</param>
        /// <returns>
        /// 如果包含指定 key 的条目则为 true，否则为 false.
        /// </returns>
        public bool Contains(object key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // A non-null key that is not a string becomes null here rather than throwing, unlike
            // Remove, the indexer and Add, which reject such keys with ArgumentNullException.
            string realkey = key as string;
            return fields.Any(f => f.Name == realkey);
        }

        public void Remove(object key)
        {
            string realkey = key as string;
            if (realkey == null)
            {
                throw new ArgumentNullException("key");
            }

            // Every field with this name is removed, including duplicates added through
            // AddWithoutCheck. If none match, nothing happens and no exception is thrown.
            fields.RemoveAll(f => f.Name == realkey);
        }

        /// <summary>
        /// 多少个条目.
        /// </summary>
        public int Count
        {
            get
            {
                return fields.Count;
            }
        }

        /// <summary>
        /// 字段名称列表.
        /// </summary>
        public ICollection Keys
        {
            get
            {
                // Builds a new list on each call, with one name per field in list order. A
                // duplicated name therefore appears more than once, and Keys.Count always equals
                // Count.
                return fields.Select(f => f.Name).ToList();
            }
        }

        /// <summary>
        /// 字段值列表.
        /// </summary>
        public ICollection Values
        {
            get
            {
                // Values uses the same order as Keys, so the two lists line up item for item.
                return fields.Select(f => f.Value).ToList();
            }
        }

        /// <summary>
        /// 取得or设置指定 key 的条目.
        /// 如果该 key 的条目不存在，则抛出 KeyNotFoundException，
        /// 如果key 对应多个条目，以第一个条目为准.
        /// </summary>
        /// <param name="key">要取得或设置的字段名称.</param>
        /// <returns>对应 key 的条目.</returns>
        /// <exception cref="KeyNotFoundException">key 对应的条目不存在.</exception>
        public object this[object key]
        {
            get
            {
                string realkey = key as string;
                if (realkey == null)
                {
                    throw new ArgumentNullException("key");
                }

                foreach (var field in fields)
                {
                    if (field.Name == realkey)
                    {
                        // The getter returns the bare value of the first field with this name.
                        return field.Value;
                    }
                }

                throw new KeyNotFoundException("Key not found.");
            }

            set
            {
                string realkey = key as string;
                if (realkey == null)
                {
                    throw new ArgumentNullException("key");
                }

                // Only the first matching field is replaced, and it keeps its position; later
                // duplicates are left alone. For example, with [A=1, B=2, A=3], setting this["A"]
                // = 9 gives [A=9, B=2, A=3].
                for (int i = 0; i < fields.Count; i++)
                {
                    BriefLisField field = fields[i];
                    if (field.Name == realkey)
                    {
                        fields[i] = new BriefLisField(field.Name, value);
                        return;
                    }
                }

                // When no field has this name, the new field is appended at the end. For example,
                // setting this["C"] = 4 on the list above gives [A=9, B=2, A=3, C=4].
                fields.Add(new BriefLisField(realkey, value));
            }
        }

        /// <summary>
        /// 取得指定位置的字段.
        /// </summary>
        /// <param name="index">索引.</param>
        /// <returns>字段</returns>
        /// <remarks>
        /// 字段枚举器需要这个方法.
        /// </remarks>
        internal BriefLisField GetField(int index)
        {
            // An out-of-range index returns null instead of throwing. The enumerator depends on
            // this when it reads at position -1 before the first MoveNext, or at Count once
            // enumeration has ended.
            if (index >= 0 && index < fields.Count)
            {
                return fields[index];
            }

            return null;
        }
        #endregion

        #region Commands
        /// <summary>
        /// 加入一个条目.
        /// 如果 key 已经存在，则抛出异常.
        /// </summary>
        /// <param name="key">字段名称.</param>
        /// <param name="value">字段值.</param>
        public void Add(object key, object value)
        {
            // A key that is not a string is rejected the same way as a null key.
            var realkey = key as string;
            if (realkey == null)
            {
                throw new ArgumentNullException("realkey");
            }

            // The duplicate check is a linear scan, so adding n fields one by one costs on the
            // order of n squared comparisons.
            foreach (var field in fields)
            {
                if (field.Name == realkey)
                {
                    throw new ArgumentException("Duplicate key");
                }
            }

            fields.Add(new BriefLisField(realkey, value));
        }

        /// <summary>
        /// 清除所有条目.
        /// </summary>
        public void Clear()
        {
            fields.Clear();
        }

        /// <summary>
        /// 复制所有条目到一个数组中 <paramref name="array"/>
        /// 在 <paramref name="array"/> 中开始的 <paramref name="index"/> 位置中.
        /// </summary>
        /// <param name="array">接受拷贝的目标数组.</param>
        /// <param name="index">开始写入的目标数组索引.</param>
        public void CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // If index is greater than array.Length, remaining is negative and any non-empty
            // segment throws. For example, with an array of length 5 and index 3, remaining is 2,
            // so a segment with 3 fields throws.
            int remaining = array.Length - index;
            if (fields.Count > remaining)
            {
                throw new ArgumentException("Not enough capcity.");
            }

            for (int i = 0; i < fields.Count; i++)
            {
                BriefLisField field = fields[i];
                // Each slot receives a DictionaryEntry, so the array's element type must accept
                // one, such as object[] or DictionaryEntry[]. Array.SetValue throws
                // InvalidCastException for other element types.
                DictionaryEntry entry = new DictionaryEntry(field.Name, field.Value);
                array.SetValue(entry, index + i);
            }
        }

        /// <summary>
        /// 枚举器.
        /// </summary>
        /// <returns>枚举器</returns>
        public IDictionaryEnumerator GetEnumerator()
        {
            // The enumerator does not copy the fields, so it sees adds and removals made while the
            // loop is running.
            return new BriefLisSegmentEnumerator(this);
        }

        /// <summary>
        /// 枚举器.
        /// </summary>
        /// <returns>枚举器</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new BriefLisSegmentEnumerator(this);
        }

        /// <summary>
        /// 直接加入一个字段,在IDictionary中，一般是不能加入重复的key的。
        /// </summary>
        /// <param name="key">字段名</param>
        /// <param name="value">字段值</param>
        internal void AddWithoutCheck(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            // The field is appended even when its name already exists. The indexer then sees only
            // the first field with that name, while Remove deletes all of them.
            fields.Add(new BriefLisField(key, value));
        }
        #endregion
    }

    /// <summary>
    /// BriefLisSegment的枚举器，主要为了在集合过程中允许修改集合.
    /// </summary>
    internal class BriefLisSegmentEnumerator : IDictionaryEnumerator
    {
        #region Def Instance Fields
        /// <summary>
        /// 枚举器拥有者，即被枚举的对象。
        /// </summary>
        /// <remarks>
        /// 直接枚举 Dictionary 内的条目是不方便的，并且在容器发生变化的时候，
        /// 枚举器会失效，为了在可能的情况下允许修改，把枚举 BriefLisSegment 
        /// 的条目定义成枚举 BriefLisSegment 内部的列表，这样便于区分每个名值对。
        /// </remarks>
        BriefLisSegment owner;

        /// <summary>
        /// 位置索引.
        /// </summary>
        int index = -1;
        #endregion

        #region Constructors
        /// <summary>
        /// 构造器.
        /// </summary>
        /// <param name="srcOwner">拥有者.</param>
        public BriefLisSegmentEnumerator(BriefLisSegment srcOwner)
        {
            if (srcOwner == null)
            {
                throw new ArgumentNullException("srcOwner");
            }
            owner = srcOwner;
            // Position -1 means the enumerator is before the first field. Until MoveNext is
            // called, Current reads as an entry with an empty key and a null value.
            index = -1;
        }
        #endregion

        #region Queries
        /// <summary>
        /// 枚举器.
        /// </summary>
        /// <remarks>
        /// 枚举器的 Current 中包含的枚举项就是 DictionaryEntry.
        /// </remarks>
        public object Current
        {
            get
            {
                return this.Entry;
            }
        }

        /// <summary>
        /// 枚举器的当前项
        /// </summary>
        public DictionaryEntry Entry
        {
            get
            {
                BriefLisField @field = owner.GetField(index);
                // A null field, meaning the enumerator is before the start or past the end, yields
                // the key string.Empty and the value null instead of throwing.
                object key = @field == null ? string.Empty : @field.Name;
                object value = @field == null ? null : @field.Value;
                DictionaryEntry entry = new DictionaryEntry(key, value);
                return entry;
            }
        }

        /// <summary>
        /// 枚举器的当前项目的分量.
        /// </summary>
        public object Key
        {
            get
            {
                BriefLisField @field = owner.GetField(index);
                object key = @field == null ? string.Empty : @field.Name;
                return key;
            }
        }

        /// <summary>
        /// 枚举器的当前项目的分量 .
        /// </summary>
        public object Value
        {
            get
            {
                BriefLisField @field = owner.GetField(index);
                object value = @field == null ? null : @field.Value;
                return value;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// 推进到下一个项目.
        /// </summary>
        /// <returns>是否能推进到下一个项目</returns>
        public bool MoveNext()
        {
            // The index is capped at owner.Count, so calls after the end do not keep growing it.
            // With 2 fields, the index goes -1, 0, 1, 2, then stays at 2, and each of those later
            // calls returns false. Because fields are read by position, removing a field at or
            // before the current index shifts later fields down by one. The field that moves into
            // the current slot is then skipped on the next call.
            index = Math.Min(owner.Count, index + 1);
            return index < owner.Count;
        }

        /// <summary>
        /// 重置枚举器.
        /// </summary>
        public void Reset()
        {
            // Resetting the index to -1 restarts enumeration from the first field of the live
            // list. The list may have changed since enumeration began.
            index = -1;
        }
        #endregion
    }
}
