using System;
using System.Collections.Generic;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Provides some meaningful methods for dealing with identified object in common ways.
    /// </summary>
    public class IdentifiedObjectsManagedServiceBase<TIdentify, TObject> where TObject : class
    {
        /// <summary>
        /// Every read and write of objects takes lock(this). Subclasses that touch the protected
        /// field must take the same lock.
        /// </summary>
        protected readonly bool needLogKeyOperations = true;

        /// <summary>
        /// ClearObjectsInternal replaces this dictionary as a whole, so a reference to it must not
        /// be kept outside the lock.
        /// </summary>
        protected Dictionary<TIdentify, TObject> objects = new Dictionary<TIdentify, TObject>();
        #region 对外方法接口

        /// <summary>
        /// Gets the <see cref="object"/> using a identifier.
        /// </summary>
        /// <remarks>
        /// Asked object will be created using the specified type if there is no under house keeping objects match identifier.
        /// </remarks>
        public virtual TObject GetOrRegister(TIdentify id, Type type)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            lock (this)
            {
                if (objects.ContainsKey(id))
                {                    
                    return objects[id];
                }
            }
            // The object is created outside the lock so a slow constructor does not block other
            // callers. If another thread registered the id first, this instance is discarded and
            // the existing one is returned.
            TObject newObj = Activator.CreateInstance(type) as TObject;
            //CheckAndSetObject will check storage again, in case another thread has registered the id meanwhile.
            return CheckAndSetObject(id, newObj);
        }


        /// <summary>
        /// Gets the <see cref="object"/> using a identifier.
        /// </summary>
        /// <remarks>
        /// Asked object will be created using defualt constructor if there is no under house keeping objects match identifier.
        /// </remarks>
        public virtual TObject GetOrRegister(TIdentify id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            lock (this)
            {
                if (objects.ContainsKey(id))
                {
                    return objects[id];
                }
            }
            // TObject needs a public parameterless constructor, or Activator throws
            // MissingMethodException.
            TObject newObj = Activator.CreateInstance<TObject>();
            //CheckAndSetObject will check storage again, in case another thread has registered the id meanwhile.
            return CheckAndSetObject(id, newObj);
        }

        /// <summary>
        ///  Manage the specified target with the specified id.
        /// </summary>
        public virtual void Register(TIdentify id, TObject target)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            bool objectRegisted = false;
            try
            {
                lock (this)
                {
                    //check the objects storage again
                    objectRegisted = objects.ContainsKey(id);
                    if (objectRegisted)
                    {
                        // A duplicate id throws and the existing object stays. The finally block
                        // still logs the call as finished.
                        throw new InvalidOperationException("Object already registered.");
                    }
                    else
                    {
                        objects[id] = target;
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(needLogKeyOperations, "{0}.Register:finishd, id is {1}.", GetType().Name, id);
            }
        }

        /// <summary>
        /// Remove the <see cref="object"/> match the specified identifier.
        /// </summary>
        /// <remarks>
        /// There is no exception thrown when remove a object does not exit identify by "id".
        /// </remarks>
        public virtual TObject Unregister(TIdentify id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            bool removeRes = false;
            try
            {
                lock (this)
                {
                    // The lock is re-entrant, so GetObject can take it again here. A missing id
                    // gives null, and no exception is thrown.
                    var result = GetObject(id);
                    //no need checking
                    removeRes = objects.Remove(id);
                    return result;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(needLogKeyOperations, "{0}.Unregister:finished, id is {1}, removeRes is {2}.", GetType().Name, id, removeRes);
            }
        }

        #endregion 

        #region 内部方法接口

        internal TObject GetObject(TIdentify id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            lock (this)
            {
                // A missing id returns null rather than throwing.
                var result = objects.ContainsKey(id) ? objects[id] : default(TObject);
                return result;
            }
        }

        #endregion

        #region 受保护或私有方法

        protected Dictionary<TIdentify, TObject> ClearObjectsInternal()
        {
            lock (this)
            {
                // Swapping in a new dictionary lets callers walk the old entries without holding
                // the lock.
                var oldObjects = objects;
                //'new' action should be more faster than ".Clear()'
                objects = new Dictionary<TIdentify, TObject>();
                return oldObjects;
            }
        }
        private TObject CheckAndSetObject(TIdentify id, TObject newObj)
        {
            var notCheckedObject = false;
            try
            {
                lock (this)
                {
                    //check the objects storage again
                    notCheckedObject = !objects.ContainsKey(id);
                    CodeSnippets.ExecuteIf(notCheckedObject, () =>
                        {
                            objects[id] = newObj;
                        });
                    var result = objects[id];
                    return result;
                }
            }
            finally
            {
                //NOTE!!! : make sure that notChecked will not be interrupted by multi-thread and remain the initial value.
                GenericLogger<TraceLogger>.RecordInfoIf(notCheckedObject, "{0}.CheckAndSetObject:finished, id is {1}.", GetType().Name, id);
            }
           
        }
        #endregion
    }
}
