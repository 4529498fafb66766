/*
 * Keeps a list of business-object groups, each a DrawBusinessObjs carrying its own list of
 * DrawObject members. It offers bounds-checked lookup, appending, inserting, clearing and a
 * membership test. Delete filters the groups against a list of drawing objects: DeleteBsObj
 * removes whole groups, and DeleteObjInBs then trims the members of the groups that remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    public class BusinessObjList
    {
        private List<DrawBusinessObjs> objList; //集合对象链表

        public List<DrawBusinessObjs> ObjList
        {
            get { return objList; }
            set { objList = value; }
        }

        public BusinessObjList()
        {
            objList = new List<DrawBusinessObjs>();   //初始化关联对象
        }

        /// <summary>
        /// Any index below zero or at least Count returns null instead of throwing; for a
        /// three-item list, Index(3) and Index(-1) both return null.
        /// </summary>
        public DrawBusinessObjs Index(int index)
        {
            if (0 <= index && index < objList.Count)
            {
                return objList[index];
            }

            return null;
        }

        public void InitBsObjList()
        {
            objList.Clear();   //业务对象重新初始化
        }
        public void Add(DrawBusinessObjs bObj)
        {
            objList.Add(bObj);
        }

        public void Insert(int index, DrawBusinessObjs bObj)
        {
            objList.Insert(index, bObj);
        }
        /// <summary>
        /// The scan continues after a match and returns true when any group's member list holds o;
        /// with no groups it returns false.
        /// </summary>
        public bool ContainDrawObj(DrawObject o)
        {
            bool contains = false;
            foreach (DrawBusinessObjs bObj in objList)
            {
                if (bObj.ObjList.Contains(o))
                {
                    contains = true;
                }
            }
            return contains;
        }

        public void DeleteBsObj(List<DrawObject> dList)
        {
            // Walks from the end so that removing a group does not shift groups still to be
            // visited. A group is dropped when none of its members is in dList, and a group with
            // an empty member list is dropped too. Null groups and groups with a null member list
            // are kept.
            for (int i = objList.Count - 1; i >= 0; --i)
            {
                DrawBusinessObjs bObj = objList[i];
                if (bObj != null && bObj.ObjList != null)
                {
                    bool noMemberListed = true;
                    foreach (DrawObject o in bObj.ObjList)
                    {
                        if (dList.Contains(o))
                        {
                            noMemberListed = false;
                            break;
                        }
                    }
                    if (noMemberListed)
                    {
                        objList.Remove(bObj);
                    }
                }
            }
        }

        public void DeleteObjInBs(List<DrawObject> dList)
        {
            if (ObjList == null)
            {
                return;
            }
            foreach (DrawBusinessObjs bObj in objList)
            {
                if (bObj != null && bObj.ObjList != null)
                {
                    // Members to drop are gathered first, because removing from bObj.ObjList
                    // inside its own foreach would throw.
                    List<DrawObject> removeList = new List<DrawObject>();
                    foreach (DrawObject o in bObj.ObjList)
                    {
                        if (!dList.Contains(o))
                        {
                            removeList.Add(o);
                        }
                    }
                    foreach (DrawObject o in removeList)
                    {
                        bObj.ObjList.Remove(o);
                    }
                }
            }
        }

        /// <summary>
        /// Example: groups {A,B} and {C} with dList [A]. DeleteBsObj drops {C}, then DeleteObjInBs
        /// removes B, which leaves a single group {A}.
        /// </summary>
        public void Delete(List<DrawObject> dList)
        {
            DeleteBsObj(dList);
            DeleteObjInBs(dList);
        }
    }
}
