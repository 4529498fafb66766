using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Holds an object by weak reference and recreates it through a factory when it has been collected.
    /// </summary>
    public class LightWeight<T> where T : class
    {
        private const bool DefaultThreadSafe = true;

        WeakReference reference;
        Func<T> factory;

        /// <summary>
        /// Create an instance of <see cref="LightWeight&lt;T&gt;"/> with the specified
        /// source factory whose created objects managed as light weight object.
        /// Thread safe mechanism is used every time in this mode.
        /// </summary>
        /// <param name="srcFactory">The light weight objects source factory.</param>
        public LightWeight(Func<T> srcFactory) : this(default(T), srcFactory, DefaultThreadSafe)
        {
        }

        /// <summary>
        /// Create an instance of <see cref="LightWeight&lt;T&gt;"/> with the specified
        /// initial value and source factory whose created objects managed as light weight object.
        /// Thread safe mechanism is used every time in this mode.
        /// </summary>
        /// <param name="srcValue">The light weight objects initial value.</param>
        /// <param name="srcFactory">The light weight objects source factory.</param>
        public LightWeight(T srcValue, Func<T> srcFactory) : this(srcValue, srcFactory, DefaultThreadSafe)
        {
        }

        private bool isThreadSafe = DefaultThreadSafe;

        /// <summary>
        /// Create an instance of <see cref="LightWeight&lt;T&gt;"/> with the specified
        /// initial value and source factory whose created objects managed as light weight object.
        /// This determine whether the thread safe mechanism is used every time.
        /// If thread safe is not used, user must guarantee current objects are also thread safe.
        /// </summary>
        /// <param name="srcValue">The light weight objects initial value.</param>
        /// <param name="srcFactory">The light weight objects source factory.</param>
        /// <param name="srcIsThreadSafe">If set to <c>true</c> the LightWeight objects will be thread safe.</param>
        public LightWeight(T srcValue, Func<T> srcFactory, bool srcIsThreadSafe)
        {
            if (srcFactory == null)
            {
                throw new ArgumentNullException("srcFactory");
            }
            // The value is wrapped in a Box and the weak reference targets the box. A null initial
            // value leaves the target empty, so the first read calls the factory.
            Box box = srcValue == null ? null : new Box(srcValue);
            reference = new WeakReference(box, false);
            factory = srcFactory;
            isThreadSafe = srcIsThreadSafe;
        }

        public T Value
        {
            get
            {
                // Target is read once into a local; that strong reference keeps the box alive
                // between the null check and its use.
                Box localRef = reference.Target as Box;
                if (localRef != null)
                {
                    return localRef.Value;
                }

                // Without the lock, concurrent readers may each run the factory, and the last
                // write to the reference wins.
                if (!isThreadSafe)
                {
                    localRef = new Box(factory());
                }
                else
                {
                    bool isLockTaken = false;
                    LightWeight<T> sync = this;

                    try
                    {
                        // This Monitor.Enter overload sets isLockTaken atomically, so Exit runs
                        // only when the lock was actually acquired. Exceptions from the factory
                        // still propagate.
                        System.Threading.Monitor.Enter(sync = this, ref isLockTaken);
                        localRef = new Box(factory());
                    }
                    finally
                    {
                        if (isLockTaken)
                        {
                            System.Threading.Monitor.Exit(sync);
                        }
                    }
                }

                // Only the Box is weakly held. It can be collected while callers still hold the
                // value, and the next read then builds a new value.
                reference.Target = localRef;
                return localRef.Value;
            }
        }
        
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "string.Format(System.IFormatProvider,System.String,System.Object[])", Justification = "Format string is local constant string.")]
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "LightWeight<{0}>(reference={1}, factory={2}, isThreadSafe={3})",
                typeof(T).FullName,
                reference.Target,
                factory,
                isThreadSafe);
        }

        /// <summary>
        /// A null factory result is boxed as well, and reads then return null while the box is
        /// alive.
        /// </summary>
        class Box
        {
            private T internalValue;

            public Box(T srcValue)
            {
                internalValue = srcValue;
            }

            public T Value
            {
                get { return internalValue; }
            }

            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "string.Format(System.IFormatProvider,System.String,System.Object[])", Justification = "Format string is local constant string.")]
            public override string ToString()
            {
                return string.Format(CultureInfo.CurrentCulture, "Box(internalValue={0})", internalValue);
            }
        }
    }
}
