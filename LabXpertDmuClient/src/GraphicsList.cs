/*
 * Keeps draw objects in a list where Add puts each new object at index 0 and Draw paints from the
 * last index down to 0, so the newest object lands on top; GetSize derives an extent covering
 * every bounding box.
 */
using System; 
using System.Windows.Forms; 
using System.Drawing; 
using System.Drawing.Drawing2D;
using System.Collections.Generic;



namespace LabXpertDmuClient
{ 
	/// <summary>
	/// 图形绘制对象列表
	/// </summary>
	public class GraphicsList
	{ 
		private List<DrawObject> graphicsList;

        public GraphicsList()
        {
            graphicsList = new List<DrawObject>();
        }

        /// <summary>
       /// 集合成员中的对象数（包括直接的和间接的）
       /// </summary>
        public int Count
        {
            get
            {
                return graphicsList.Count;
            }
        }

        /// <summary>
        /// 对于给定的索引值，返回每个Dash列表的对象
        /// </summary>
        public DrawObject this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index < 0 || index >= graphicsList.Count)
                {
                    return null;
                }
                return graphicsList[index];
            }
        }

        /// <summary>
        /// 绘制成员中对象
        /// </summary>
        /// <param name="g"></param>
		public void Draw(Graphics g) 
		{ 
			int count = graphicsList.Count; 

			DrawObject drawObject; 

			for (int i = count - 1; i >= 0; i--) 
			{ 
				drawObject = graphicsList[i]; 
				drawObject.Draw(g); 
			} 
		}

        /// <summary>
        /// 获取画面大小
        /// </summary>
         public Size GetSize()
        {
            Size size = new Size(0, 0);

            foreach (DrawObject drawObject in graphicsList)
            {
                Rectangle r = drawObject.GetBoundingBox();

                // Tracks the farthest right and bottom edges: boxes (10,10,50,20) and
                // (30,40,100,10) give 130 by 50, and the 5-pixel margin below makes 135 by 55; an
                // empty list gives 5 by 5.
                size.Width = Math.Max(size.Width, r.X + r.Width);
                size.Height = Math.Max(size.Height, r.Y + r.Height);
            }
            size.Width += 5;
            size.Height += 5;

            return size;
        }

        /// <summary>
        /// // 插入一个项目到集合中，在集合的底部的线
        /// </summary> 
		public void Add(DrawObject obj) 
		{ 
			if (null == obj) 
			{ 
				throw new ArgumentNullException("obj"); 
			} 
			graphicsList.Insert(0, obj); 
		} 

	} 
}
