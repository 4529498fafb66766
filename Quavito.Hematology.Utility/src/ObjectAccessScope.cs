/*
 * Runs an enter action on an object and returns a disposable scope that runs the matching exit
 * action on that same object when disposed, so a using block brackets access to it.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public class ObjectAccessScope<T> : DisposableObjectBase
    {
        public ObjectAccessScope(T srcAccessObject, Action<T> srcExitingFunction)
        {
            if (srcExitingFunction == null)
            {
                throw new ArgumentNullException("srcExistingFunction");
            }

            accessObject = srcAccessObject;
            exitingFunction = srcExitingFunction;
        }

        public T AccessObject
        {
            get { return accessObject; }
        }

        /// <summary>
        /// The scope is created before enterFunction runs; if enterFunction throws, no scope is
        /// returned and this method does not call the exit action.
        /// </summary>
        public static ObjectAccessScope<T> Enter(T accessObject, Action<T> enterFunction, Action<T> exitFunction)
        {
            if (enterFunction == null)
            {
                throw new ArgumentNullException("enterFunction");
            }

            if (exitFunction == null)
            {
                throw new ArgumentNullException("exitFunction");
            }

            var enteredLockObject = new ObjectAccessScope<T>(accessObject, exitFunction);

            enterFunction(accessObject);

            return enteredLockObject;
        }

        /// <summary>
        /// Base disposal runs first, then the exit action, which is invoked whatever the value of
        /// isDisposing.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (exitingFunction != null)
            {
                exitingFunction(accessObject);
            }
        }

        private T accessObject;
        private Action<T> exitingFunction;
    }
}
