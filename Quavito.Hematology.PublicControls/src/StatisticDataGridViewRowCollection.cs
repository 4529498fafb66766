using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Represents a collection of nodes.
    /// Note that this class does not completely implement the
    /// IList interface.
    /// </summary>
    public sealed class StatisticDataGridViewRowCollection
        : IList<StatisticDataGridViewRow>, IList
    {

        #region Fields

        private List<StatisticDataGridViewRow> innerList;
        private StatisticDataGridViewRow owner;

        #endregion

        #region Constructors

        internal StatisticDataGridViewRowCollection(StatisticDataGridViewRow owner)
        {
            // The owner receives every add, insert, remove and clear made here.
            this.Owner = owner;
            this.innerList = new List<StatisticDataGridViewRow>();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of items in the NodeCollection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.innerList.Count;
            }
        }

        #endregion

        #region Look-Up Stuff

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IList Members

        int ICollection.Count
        {
            get
            {
                return this.Count;
            }
        }

        bool ICollection.IsSynchronized
        {
            // Throws NotImplementedException.
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        object ICollection.SyncRoot
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        bool IList.IsReadOnly
        {
            get
            {
                return this.IsReadOnly;
            }

        }

        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }


        #endregion

        #region Owner

        /// <summary>
        /// Gets the owner of this NodeCollection.
        /// </summary>
        internal StatisticDataGridViewRow Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
            }
        }

        #endregion

        #region Indexable

        /// <summary>
        /// Gets the element at the specified index. Setting the element is not supported.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is less than zero.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is equal to or greater than <see cref="P:System.Collections.Generic.IList`1.Count"/>.</exception>
        public StatisticDataGridViewRow this[int index]
        {
            get
            {
                return this.innerList[index];
            }
            set
            {
                // Replacing an element by index is not supported.
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<StatisticDataGridViewRow> GetEnumerator()
        {
            return this.innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// A value that is not a row becomes null. Null is never stored, so the result is -1.
        /// </summary>
        int IList.IndexOf(object item)
        {
            return this.IndexOf(item as StatisticDataGridViewRow);
        }

        void IList.Insert(int index, object value)
        {
            // A value that is not a row becomes null and is ignored.
            this.Insert(index, value as StatisticDataGridViewRow);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as StatisticDataGridViewRow);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        void IList.Remove(object value)
        {
            this.Remove(value as StatisticDataGridViewRow);
        }

        int IList.Add(object value)
        {
            StatisticDataGridViewRow row = value as StatisticDataGridViewRow;
            this.Add(row);
            return row.Index;
        }

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        void IList.Clear()
        {
            this.Clear();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an element to the end of the collection.
        /// </summary>
        /// <param name="item">The element to add to the collection.</param>
        public void Add(StatisticDataGridViewRow item)
        {
            // A null item is ignored. The item enters the list before the owner is told.
            if (item != null)
            {
                this.innerList.Add(item);
                this.Owner.AddChildNode(item);
            }
        }

        /// <summary>
        /// Adds an element to the end of the collection with the 
        /// specified text in its first cell.
        /// </summary>
        /// <param name="text">The Text value for the element to add.</param>
        /// <returns>The newly added node.</returns>
        public StatisticDataGridViewRow Add(string text)
        {
            StatisticDataGridViewRow node = new StatisticDataGridViewRow();
            this.Add(node);
            // The text goes into the first cell only after the node has been added.
            node.Cells[0].Value = text;
            return node;
        }

        /// <summary>
        /// Adds an element to the end of the collection with the specified values.
        /// </summary>
        /// <param name="values">The cell values for the element to add.</param>
        /// <returns>The newly added node.</returns>
        public StatisticDataGridViewRow Add(params object[] values)
        {
            // A null array is reported as ArgumentOutOfRangeException.
            if (values == null)
            {
                throw new ArgumentOutOfRangeException("values");
            }
            StatisticDataGridViewRow node = new StatisticDataGridViewRow();
            this.Add(node);
            if (values.Length > node.Cells.Count)
            {
                throw new ArgumentOutOfRangeException("values");
            }

            // Values fill the cells from the first one. For example, 2 values on a 4-cell row set
            // cells 0 and 1 and leave the rest unchanged.
            int index = 0;
            foreach (object value in values)
            {
                node.Cells[index].Value = value;
                index++;
            }
            return node;
        }

        /// <summary>
        /// Inserts an element into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The element to insert.</param>
        public void Insert(int index, StatisticDataGridViewRow item)
        {
            if (item != null)
            {
                this.innerList.Insert(index, item);
                this.Owner.InsertChildNode(index, item);
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specified <see cref="StatisticDataGridViewRow"/> from a <see cref="StatisticDataGridViewRowCollection"/>.
        /// </summary>
        /// <param name="item">The <see cref="StatisticDataGridViewRow"/> to remove from the <see cref="StatisticDataGridViewRowCollection"/>.</param>
        /// <returns>true if item is successfully removed; otherwise, false. This method also returns false if item is null or was not found in the <see cref="StatisticDataGridViewRowCollection"/>.</returns>
        public bool Remove(StatisticDataGridViewRow item)
        {
            if (item != null)
            {
                // The owner is told before the list changes. The result comes from the list, so it
                // is false for an item not held here.
                this.Owner.RemoveChildNode(item);
                return this.innerList.Remove(item);

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the element at the specified index of a <see cref="StatisticDataGridViewRowCollection"/>.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        public void RemoveAt(int index)
        {
            // An index out of range throws here, before the owner is touched.
            StatisticDataGridViewRow item = this.innerList[index];
            this.Owner.RemoveChildNode(item);
            this.innerList.RemoveAt(index);
        }

        /// <summary>
        /// Removes all elements from a <see cref="StatisticDataGridViewRowCollection"/>.
        /// </summary>
        public void Clear()
        {
            // The owner is cleared before the list.
            this.Owner.ClearNodes();
            this.innerList.Clear();
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of a value in the <see cref="StatisticDataGridViewRowCollection"/>.
        /// </summary>
        /// <param name="item">The <see cref="StatisticDataGridViewRow"/> to locate in the <see cref="StatisticDataGridViewRowCollection"/>.</param>
        /// <returns>The zero-based index of the first occurrence of value within the entire <see cref="StatisticDataGridViewRowCollection"/>, if found; otherwise, -1.</returns>
        public int IndexOf(StatisticDataGridViewRow item)
        {
            return this.innerList.IndexOf(item);
        }

        /// <summary>
        /// Determines whether the <see cref="StatisticDataGridViewRowCollection"/> contains a specific element.
        /// </summary>
        /// <param name="item">The <see cref="StatisticDataGridViewRow"/> to locate in the <see cref="StatisticDataGridViewRowCollection"/>.</param>
        /// <returns>true if value is found in the <see cref="StatisticDataGridViewRowCollection"/>; otherwise, false.</returns>
        public bool Contains(StatisticDataGridViewRow item)
        {
            return this.innerList.Contains(item);
        }

        /// <summary>
        /// Copying is not supported.
        /// </summary>
        /// <param name="array">The destination <see cref="StatisticDataGridViewRow"/> array.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(StatisticDataGridViewRow[] array, int arrayIndex)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion

    }
}
