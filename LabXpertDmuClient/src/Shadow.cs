/*
 * Wraps a value of type T for display. If the dictionary maps the value to a resource id, ToString
 * shows the text that ResManager gives for that id; otherwise it shows the value's own ToString.
 * Equality follows the wrapped Key, while the hash follows the display text, so equal keys wrapped
 * with the same dictionary hash alike.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

#endregion
namespace LabXpertDmuClient
{
    public class Shadow<T>
    {
        public Shadow(T val, Dictionary<T, string> dict)
        {
            this.dict = dict;
            key = val;
        }

        public override string ToString()
        {
            if (dict != null && dict.ContainsKey(key))
            {
                return ResManager.GetStrOrId(dict[key]);
            }
            return key.ToString();
        }

        #region Properties
        public T Key
        {
            get { return key; }
            set { key = value; }
        }
        #endregion Properties

        #region Operators
        /// <summary>
        /// Equality operator, explicit type-cast to base method
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator ==(Shadow<T> obj1, Shadow<T> obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Non-equality operator, explicit type-cast to base method
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool operator !=(Shadow<T> obj1, Shadow<T> obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null argument gives false. Key on the other instance must be non-null, since its
        /// Equals is called.
        /// </summary>
        public bool Equals(Shadow<T> other)
        {
            if (!ReferenceEquals(other, null))
            {
                return other.Key.Equals(Key);
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Shadow<T>);
        }

        /// <summary>
        /// Override method to avoid the Gethashcode warning
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equal keys shown through different dictionaries compare equal but may hash
            // differently. Changing Key changes the hash, so do not change Key while an instance
            // sits in a hashed collection.
            return ToString().GetHashCode();
        }
        #endregion

        #region Fields / Collections
        private readonly Dictionary<T, string> dict;
        private T key;
        #endregion
    }
}
