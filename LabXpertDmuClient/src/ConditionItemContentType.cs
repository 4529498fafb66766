namespace LabXpertDmuClient
{
    using System;

    /// <summary>
    /// 选项框中的内容对象，包含类型和内容
    /// </summary>
    internal class ItemContent<T> : IEquatable<ItemContent<T>>
    {
        /// <summary>
        /// 类型
        /// </summary>
        private T type;

        /// <summary>
        /// 内容
        /// </summary>
        private string items = string.Empty;

        /// <summary>
        /// 类实例构造函数
        /// </summary>
        /// <param name="srcType">类型</param>
        /// <param name="srcItem">内容</param>
        public ItemContent(T srcType, string srcItem)
        {
            this.type = srcType;
            this.items = srcItem;
        }

        /// <summary>
        /// 获取 ItemType.
        /// </summary>
        public T ItemType
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// 获取 Item.
        /// </summary>
        public string Item
        {
            get
            {
                return this.items;
            }
        }

        /// <summary>
        /// 比较类实例是否相等
        /// </summary>
        /// <param name="obj1">类实例1</param>
        /// <param name="obj2">类实例2</param>
        /// <returns>相等返回true,否则返回false</returns>
        public static bool operator ==(ItemContent<T> obj1, ItemContent<T> obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较类实例是否不相等
        /// </summary>
        /// <param name="obj1">类实例1</param>
        /// <param name="obj2">类实例2</param>
        /// <returns>不相等返回true,否则返回false</returns>
        public static bool operator !=(ItemContent<T> obj1, ItemContent<T> obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 比较是否相等
        /// </summary>
        /// <param name="other">other对象</param>
        /// <returns>相等返回true,否则返回false</returns>
        public bool Equals(ItemContent<T> other)
        {
            // A null argument is never equal to an instance.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Two items are equal only when both the text and the type match. For a reference type
            // T, the type must not be null, because its Equals is called directly.
            return this.items == other.items && this.type.Equals(other.type);
        }

        /// <summary>
        /// 比较是否相等
        /// </summary>
        /// <param name="obj">other对象</param>
        /// <returns>相等返回true,否则返回false</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an ItemContent<T> becomes null through "as", so the result is
            // false.
            return this.Equals(obj as ItemContent<T>);
        }

        /// <summary>
        /// 获取哈希码
        /// </summary>
        /// <returns>哈希码</returns>
        public override int GetHashCode()
        {
            // The hash uses only the text. Equal items always share text, so this stays consistent
            // with Equals. Items that differ only by type collide but still compare correctly.
            return this.items.GetHashCode();
        }

        /// <summary>
        /// 获取对象包含内容描述
        /// </summary>
        /// <returns>描述字符串</returns>
        public override string ToString()
        {
            // List controls that display items through ToString show the content text.
            return this.items;
        }
    }

    /// <summary>
    /// 样本页签过滤字段特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class SampleTabFilterType : System.Attribute
    {
        /// <summary>
        /// 初始化 SampleTabFilterType 实例
        /// </summary>
        public SampleTabFilterType()
            : base()
        {
        }
    }
}
