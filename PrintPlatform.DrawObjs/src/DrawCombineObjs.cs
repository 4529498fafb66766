/*
 * Treats a list of child drawing objects as one object: drawing, printing, moving and selecting
 * are passed to each child in list order, and the bounds are the minimum and maximum over the
 * children. An empty list reports every bound as 0, intersects nothing and contains nothing. Clone
 * and FillCombineObjs give a deep copy, which subclasses reuse after copying their own fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 组合对象：把一组打印对象作为一个整体绘制、移动和复制
    /// </summary>
    public class DrawCombineObjs : DrawObject
    {
        private List<DrawObject> objList = new List<DrawObject>();

        public List<DrawObject> ObjList
        {
            get { return objList; }
            set { objList = value; }
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            DrawCombineObjs combine = new DrawCombineObjs();
            FillCombineObjs(combine, isSameUniqueID);
            return combine;
        }

        /// <summary>
        /// Each child is cloned with the same unique-id flag, so the copy shares no child objects
        /// with the source; the base DrawObject fields are copied afterwards.
        /// </summary>
        protected void FillCombineObjs(DrawCombineObjs combine, bool isSameUniqueID)
        {
            foreach (DrawObject obj in objList)
            {
                combine.objList.Add(obj.Clone(isSameUniqueID));
            }
            FillDrawObjectFields(combine, isSameUniqueID);
        }

        public override Point GetLocation()
        {
            // The location is the top-left corner of the box around all children.
            return new Point(LeftX(), TopY());
        }

        public override void Draw(Graphics g)
        {
            foreach (DrawObject obj in objList)
            {
                obj.Draw(g);
            }
        }

        public override void Print(Graphics g)
        {
            foreach (DrawObject obj in objList)
            {
                obj.Print(g);
            }
        }

        public override void Move(int deltaX, int deltaY)
        {
            foreach (DrawObject obj in objList)
            {
                obj.Move(deltaX, deltaY);
            }
        }

        public override void SelectChild(bool select)
        {
            foreach (DrawObject obj in objList)
            {
                obj.IsSelected = select;
            }
        }

        /// <summary>
        /// Any child hit gives 0 and no hit gives -1; the child's own handle number is not passed
        /// on.
        /// </summary>
        public override int HitTest(Point point)
        {
            foreach (DrawObject obj in objList)
            {
                if (obj.HitTest(point) >= 0)
                {
                    return 0;
                }
            }
            return -1;
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // Exists is false on an empty list, so an empty group never intersects.
            return objList.Exists(o => o.IntersectsWith(rectangle));
        }

        public override bool Contains(Rectangle rectangle)
        {
            // TrueForAll is true on an empty list, so the count check keeps an empty group from
            // containing every rectangle.
            return objList.Count > 0 && objList.TrueForAll(o => o.Contains(rectangle));
        }

        public override int LeftX()
        {
            // The empty check avoids calling Min on an empty sequence, which throws.
            return objList.Count == 0 ? 0 : objList.ConvertAll(o => o.LeftX()).Min();
        }

        public override int TopY()
        {
            return objList.Count == 0 ? 0 : objList.ConvertAll(o => o.TopY()).Min();
        }

        public override int RightX()
        {
            return objList.Count == 0 ? 0 : objList.ConvertAll(o => o.RightX()).Max();
        }

        public override int BottomY()
        {
            return objList.Count == 0 ? 0 : objList.ConvertAll(o => o.BottomY()).Max();
        }

        public override int Width()
        {
            // For children spanning x 10 to 50 and 30 to 90, LeftX is 10, RightX is 90 and the
            // width is 80.
            return RightX() - LeftX();
        }

        public override int Height()
        {
            return BottomY() - TopY();
        }
    }
}
