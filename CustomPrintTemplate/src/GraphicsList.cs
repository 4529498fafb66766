/*
 * Keeps the canvas's drawable objects in one list whose order is the stacking order, with index 0
 * on top. Draw paints from the last index down to 0, so the object at index 0 is painted last and
 * appears above the rest. Selection is a flag on each object. Selection, SelectionCount, the
 * select and delete methods and the two reorder methods all read or change that flag across the
 * list. LastSelected is set by SelectInRectangle and SelectAll, cleared by UnselectAll, and can
 * also be written by callers. Add puts an object on top, while Append puts it at the bottom.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics;

using PrintPlatform.Common;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    [Serializable()]
    class GraphicsList : ISerializable
    {
        private const string entryCount = "Count";
        private const string entryType = "Type";

        /// <summary>
        /// Stacking order: index 0 is the topmost object and the last index is the bottom-most.
        /// </summary>
        private List<DrawObject> graphicsList;
        private DrawObject lastSelected=null;
      
        /// <summary>
        /// Returns the live list itself, so changes made through it take effect at once and skip
        /// the bounds checks of Insert and Replace.
        /// </summary>
        public List<DrawObject> DrawList
        {
            get { return graphicsList; }
        }

        public GraphicsList()
        {
            graphicsList = new List<DrawObject>();
        }

        protected GraphicsList(SerializationInfo info, StreamingContext context)
        {
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {

        }

        /// <summary>
        /// Walks from the back to the front so objects near index 0 are painted over later indexes.
        /// Each tracker is drawn right after its own object, so an object above can cover the
        /// tracker of one below.
        /// </summary>
        public void Draw(Graphics g)
		{  
            
            int count = graphicsList.Count;
            for (int i=count-1; i >= 0; i--)
			{
				DrawObject obj = graphicsList[i];
				obj.Draw(g);

				if (obj.IsSelected)
					obj.DrawTracker(g);
			}
		}
        
        public void Dump()
        {
            Trace.WriteLine("");
            foreach (DrawObject obj in graphicsList)
            {
                obj.Dump();
            }
        }

        /// <summary>
        /// Returns true only if there was something to remove. For example, calling it on an empty
        /// list returns false. Objects that implement IDisposable are disposed before the list is
        /// emptied.
        /// </summary>
        public bool Clear()
		{
			bool modified = (graphicsList.Count > 0);

			foreach (DrawObject obj in graphicsList)
			{
                if (obj is IDisposable)
                    ((IDisposable)obj).Dispose();
			}

			graphicsList.Clear();

			return modified;
		}

        public int Count
        {
            get { return graphicsList.Count; }
        }

        /// <summary>
        /// Returns null for an index out of range instead of throwing, so on an empty list this[0]
        /// is null and callers must check for it.
        /// </summary>
        public DrawObject this[int index]
        {
            get
            {
                if (index < 0 || index >= graphicsList.Count)
                    return null;

                return graphicsList[index];
            }
        }

		/// <summary>
		/// Walks the whole list on every call, so the cost grows with the number of objects.
		/// </summary>
		public int SelectionCount
		{
			get
			{
				int count = 0;
				foreach (DrawObject o in Selection)
					count++;
				return count;
			}
		}

        public DrawObject LastSelected
        {
            get { return lastSelected; }
            set { lastSelected = value; }
        }

		/// <summary>
		/// A lazy iterator that is evaluated again each time it is enumerated. Changing
		/// graphicsList while a caller is still looping over it makes List&lt;T&gt; throw
		/// InvalidOperationException.
		/// </summary>
		public IEnumerable<DrawObject> Selection
		{
			get
			{
				foreach (DrawObject o in graphicsList)
					if (o.IsSelected)
						yield return o;
			}
		}
        
		/// <summary>
		/// Inserts at index 0, so the new object becomes the topmost and is drawn last.
		/// </summary>
		public void Add(DrawObject obj)
		{
            graphicsList.Insert(0, obj);
		}

        /// <summary>
        /// Adds at the end, so the object goes to the bottom of the stacking order.
        /// </summary>
        public void Append(DrawObject obj)
        {
            graphicsList.Add(obj);
        }

        /// <summary>
        /// Every object in bsObj.ObjList is added at the bottom, in the order they appear.
        /// </summary>
        public void Append(DrawBusinessObjs bsObj)
        {
            foreach (DrawObject obj in bsObj.ObjList)
                graphicsList.Add(obj);
        }

        /// <summary>
        /// The table goes to index 0, then each sub-object is inserted at 0 in turn. For subObjs
        /// [a, b] the front of the list becomes [b, a, table], so the cells sit above the table in
        /// reverse order.
        /// </summary>
        public void Append(DrawTableProperty tableProp)
        {
            graphicsList.Insert(0, tableProp);
            foreach (var obj in tableProp.subObjs)
                graphicsList.Insert(0, obj);
        }

		/// <summary>
		/// Only indexes 0 to Count-1 are accepted, so this cannot append at Count. Any other index
		/// is ignored without an error.
		/// </summary>
		public void Insert(int index, DrawObject obj)
		{
			if (index >= 0 && index < graphicsList.Count)
			  graphicsList.Insert(index, obj);
		}

        /// <summary>
        /// Swaps the object in place and keeps its position. An out-of-range index does nothing.
        /// </summary>
        public void Replace(int index, DrawObject obj)
        {
            if (index >= 0 && index < graphicsList.Count)
            {
                graphicsList.RemoveAt(index);
                graphicsList.Insert(index, obj);
            }
        }

        /// <summary>
        /// Has no bounds check, so an invalid index throws ArgumentOutOfRangeException from
        /// List&lt;T&gt;.
        /// </summary>
        public void RemoveAt(int index)
        {
            graphicsList.RemoveAt(index);
        }

		/// <summary>
		/// Removes index 0, which is the object most recently placed there by Add or Insert(0,
		/// ...). Objects placed with Append are not affected.
		/// </summary>
		public void DeleteLastAddedObject()
		{
			if (graphicsList.Count > 0)
			{
				graphicsList.RemoveAt(0);
			}
		}

        /// <summary>
        /// Clears the selection first, so only objects inside the rectangle stay selected.
        /// lastSelected ends up as the last match in list order, which is the bottom-most matching
        /// object.
        /// </summary>
        public void SelectInRectangle(System.Drawing.Rectangle rectangle)
        {
            UnselectAll();

            foreach (DrawObject obj in graphicsList)
            {
                if (obj.Contains(rectangle))
                {
                    obj.IsSelected = true;
                    lastSelected = obj;  //< record the last selected object
                }
            }

        }

        public void UnselectAll()
        {
			foreach (DrawObject obj in graphicsList)
                obj.IsSelected = false;

            lastSelected = null; //< no selection, so no last selected object
        }

		/// <summary>
		/// After the loop, lastSelected is the final list element, which is the bottom-most object.
		/// It keeps its old value if the list is empty.
		/// </summary>
		public void SelectAll()
		{
			foreach (DrawObject obj in graphicsList)
			{
				obj.IsSelected = true;
				lastSelected = obj;  //< this is used as "last selected object" after the operation
			}
		}

		/// <summary>
		/// Iterates backwards so that RemoveAt does not shift the indexes that have not been
		/// visited yet.
		/// </summary>
		public bool DeleteSelection()
		{
			bool modified = false;

            int count = graphicsList.Count;
            for (int i = count-1; i >= 0; i--)
			{
				if (graphicsList[i].IsSelected)
				{
					graphicsList.RemoveAt(i);
					modified = true;
				}
			}

			return modified;
		}

        /// <summary>
        /// Selected objects are collected from the bottom up, then each is inserted at 0, which
        /// keeps their relative order. Example: [A, s1, B, s2] collects [s2, s1], inserts s2 then
        /// s1 at the front, and gives [s1, s2, A, B].
        /// </summary>
        public bool MoveSelectionToFront()
        {
            int count, i;
            List<DrawObject> selArray = new List<DrawObject>();

            count = graphicsList.Count;
            for (i = count-1; i >= 0; i--)
            {
                if (graphicsList[i].IsSelected)
                {
                    selArray.Add(graphicsList[i]);
                    graphicsList.RemoveAt(i);
                }
            }

            count = selArray.Count;
            for (i = 0; i < count; i++)
                graphicsList.Insert(0, selArray[i]);

            return count > 0;
        }

        /// <summary>
        /// Uses the same bottom-up collection, then appends from the end of selArray. Example: [A,
        /// s1, B, s2] collects [s2, s1], appends s1 then s2, and gives [A, B, s1, s2], keeping
        /// their relative order.
        /// </summary>
        public bool MoveSelectionToBack()
        {
            int count, i;
            List<DrawObject> selArray = new List<DrawObject>();

            count = graphicsList.Count;
            for (i=count-1; i >= 0; i--)
            {
                if (graphicsList[i].IsSelected)
                {
                    selArray.Add(graphicsList[i]);
                    graphicsList.RemoveAt(i);
                }
            }

            count = selArray.Count;
            for (i = count - 1; i >= 0; i--)
            {
                graphicsList.Add(selArray[i]);
            }

            return count > 0;
        }

        /// <summary>
        /// Uses 'is', so DrawTableProperty and any class derived from it count as a table.
        /// </summary>
        public bool HasTable()
        {
            bool Has = false;
            foreach (DrawObject obj in graphicsList)
            {
                if (obj is DrawTableProperty)
                {
                    Has = true;
                    break;
                }
            }

            return Has;
        }

        /// <summary>
        /// Compares exact runtime types, so objects of a subclass of the given type do not count.
        /// </summary>
        public bool HasDrawObject(Type type)
        {
            int count = graphicsList.Where(p => p.GetType() == type).Count();

            return count > 0;
        }
    }
}
