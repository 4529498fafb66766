/*
 * Holds display settings for one tab page: a name, a tag type, a page Type, caption text, caption
 * size and an untyped argument object, each exposed as a plain get/set property over a private
 * field with no validation or side effects.
 */
using System;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 不同标签页面当前的相关信息
    /// </summary>
    class DetailPlateTabItemTags
    {
        /// <summary>
        /// 页面名字
        /// </summary>
        private String name = string.Empty;
        /// <summary>
        /// Starts as the empty string rather than null, but the setter accepts null unchanged.
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 标签类型
        /// </summary>
        private TagItemType classfication;
        /// <summary>
        /// Until assigned, this returns the enum's zero value.
        /// </summary>
        public TagItemType tabType 
        {
            get { return this.classfication; }
            set { this.classfication = value; }
        }

        /// <summary>
        /// 页面类型
        /// </summary>
        private Type pageType;
        /// <summary>
        /// Null until a caller assigns a page type.
        /// </summary>
        public Type PageType
        {
            get { return pageType; }
            set { pageType = value; }
        }

        /// <summary>
        /// 页面上标签的文字
        /// </summary>
        private String text = string.Empty;
        public String Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 页面上标签的大小
        /// </summary>
        private System.Drawing.Size size = System.Drawing.Size.Empty;
        /// <summary>
        /// Starts as Size.Empty, which is 0 by 0.
        /// </summary>
        public System.Drawing.Size Size
        {
            get { return size; }
            set { size = value; }
        }
        
        /// <summary>
        /// tab页面的参数
        /// </summary>
        private object creatorArgument;
        /// <summary>
        /// Stored as object, so readers must cast it to the type the writer used.
        /// </summary>
        public object CreatorArgument
        {
            get { return creatorArgument; }
            set { creatorArgument = value; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public DetailPlateTabItemTags()
        {
        }
    }
}
