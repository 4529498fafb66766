using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// WeakRefObjectsManageServiceBase
    /// </summary>
    public class WeakRefObjectsManageServiceBase<TIdentify, TObject>
        where TObject : class
    {
        /// <summary>
        /// The dead-entry scan runs only past this count, so collected entries can build up until
        /// then.
        /// </summary>
        private const int DefaultCleanupThreshold = 10000;
        private readonly int cleanupThreshold = DefaultCleanupThreshold;
        /// <summary>
        /// All reads and replacements of this dictionary happen under lock(this).
        /// </summary>
        protected Dictionary<TIdentify, WeakReference> weakRef = new Dictionary<TIdentify, WeakReference>();

        #region Constructor

        public WeakRefObjectsManageServiceBase()
            : this(DefaultCleanupThreshold)
        {
            // Intentionally Blank
        }

        public WeakRefObjectsManageServiceBase(int srcCleanupThreshold)
        {
            cleanupThreshold = srcCleanupThreshold;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the object with the specified identity.
        /// </summary>
        /// <typeparam name="TReal">The type of the real.</typeparam>
        /// <param name="id">The ID of the object which want to generate.</param>
        /// <param name="createParameters">Object's create parameters.</param>
        /// <returns>Created object</returns>
        internal TObject GetObject<TReal>(TIdentify id, params object[] createParameters) where TReal : TObject
        {
            // The cast to object allows a null check on an unconstrained TIdentify; value-type IDs
            // are never null.
            if ((object)id == null)
            {
                throw new ArgumentNullException("id");
            }

            // The lock covers lookup and creation, so each id has at most one live object.
            lock (this)
            {
                // Clears all garbage collected references.
                CleanOutofDateRefs(weakRef, cleanupThreshold);

                // Fetches the old reference if have.
                WeakReference reference = weakRef.ContainsKey(id) ? weakRef[id] : null;
                // A collected target reads as null and is recreated below.
                TObject result = reference != null ? reference.Target as TObject : default(TObject);

                // If there is old reference and it has not been garbage collected, returns it.
                if (result != null)
                {
                    return result;
                }

                // Creates new object and return it.
                bool trackResurrection = false;
                // Derived classes must override CreateObject, because the base throws.
                // createParameters only matter on creation; a live object is returned whatever
                // parameters are passed.
                result = CreateObject(typeof(TReal), createParameters);
                // Overwrites any dead entry for this id.
                weakRef[id] = new WeakReference(result, trackResurrection);

                return result;
            }
        }

        /// <summary>
        /// Clears the objects.
        /// </summary>
        protected Dictionary<TIdentify, TObject> ClearObjectsInternal()
        {
            Dictionary<TIdentify, WeakReference> clearedWeakRef;
            Dictionary<TIdentify, TObject> result;

            lock (this)
            {
                // Swaps in an empty dictionary. The result holds strong references to the objects
                // still alive and drops the collected ones.
                clearedWeakRef = weakRef;
                result = clearedWeakRef.ToDictionary(w => w.Key, w => w.Value != null ? (w.Value.Target as TObject) : default(TObject));
                weakRef = new Dictionary<TIdentify, WeakReference>();
                result = result.Where(r => r.Value != null)
                               .ToDictionary(t => t.Key, t => t.Value);
            }

            return result;
        }

        protected virtual TObject CreateObject(Type type, params object[] createParameters)
        {
            throw new NotImplementedException("NotImplemetend!");
        }

        /// <summary>
        /// Cleans the out of date refs.
        /// </summary>
        /// <param name="references">The references.</param>
        /// <param name="threshold">The threshold.</param>
        private static void CleanOutofDateRefs(Dictionary<TIdentify, WeakReference> references, int threshold)
        {
            // For example, with a threshold of 10000 the first scan happens at 10001 entries.
            if (references.Count <= threshold)
            {
                return;
            }

            // Keys are gathered first and removed afterwards, because removing entries during
            // enumeration throws.
            List<TIdentify> deadObjectKeys = new List<TIdentify>();
            foreach (KeyValuePair<TIdentify, WeakReference> pair in references)
            {
                TIdentify key = pair.Key;
                WeakReference reference = pair.Value;
                bool isDead = reference == null || reference.Target == null;

                if (isDead)
                {
                    deadObjectKeys.Add(key);
                }
            }

            foreach (TIdentify key in deadObjectKeys)
            {
                references.Remove(key);
            }
        }

        #endregion
    }
}
