/*
 * Wraps a required, non-null identifier that is fixed at construction and exposed read-only
 * through the entity root interface.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 实体对象根
    /// </summary>
    class EntityObjectRoot<T> : IEntityObjectRoot<T>
    {
        public EntityObjectRoot(T srcIdentifier)
        {
            // For a value-type T this test is never true.
            if (srcIdentifier == null)
            {
                throw new ArgumentNullException("srcIdentifier");
            }
            this.identifier = srcIdentifier;
        }

        #region 实现接口IEntityObjectRoot

        private T identifier;
        public T Identifier
        {
            get { return identifier; }
        }

        #endregion
    }
}
