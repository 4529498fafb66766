#pragma warning disable 1591 // no need in generated code
namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// The type of wait result of kernel object handle.
    /// </summary>
    public struct KernelObjectHandleWaitResult
    {
        #region Static Fields

        /// <summary>
        /// Gets empty one.
        /// </summary>
        public static KernelObjectHandleWaitResult Empty
        {
            get
            {
                // Empty is Fail, so an unset result is never read as a signalled object.
                return new KernelObjectHandleWaitResult { type = KernelObjectHandleWaitResultType.Fail, objIndex = 0 };
            }
        }

        #endregion Static Fields

        #region Fields

        /// <summary>
        /// The type.
        /// </summary>
        private KernelObjectHandleWaitResultType type;

        /// <summary>
        /// The object index.
        /// </summary>
        private int objIndex;


        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the type of the wait.
        /// </summary>
        public KernelObjectHandleWaitResultType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Gets or sets the index of the object if type of result is Object or Abandoned.
        /// </summary>
        public int ObjIndex
        {
            get
            {
                return this.objIndex;
            }

            set
            {
                this.objIndex = value;
            }
        }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// The from native wait result.
        /// </summary>
        /// <param name="nativeResult">
        /// The native result.
        /// </param>
        /// <param name="waitHandleCount">
        /// The wait handle count.
        /// </param>
        /// <returns>
        /// The Wait result from native code.
        /// </returns>
        public static KernelObjectHandleWaitResult FromNativeWaitResult(uint nativeResult, uint waitHandleCount)
        {
            // WAIT_OBJECT_0
            if (nativeResult < waitHandleCount)
            {
                // A value below the handle count is WAIT_OBJECT_0 plus the index of the signalled
                // handle.
                return new KernelObjectHandleWaitResult { type = KernelObjectHandleWaitResultType.Object, objIndex = (int)nativeResult };
            }

            // WAIT_ABANDONED_0
            if (nativeResult >= 0x80 && nativeResult < (0x80 + waitHandleCount))
            {
                // The abandoned index is measured from 0x80. For example, with 3 handles, 0x81
                // gives Abandoned at index 1.
                return new KernelObjectHandleWaitResult { type = KernelObjectHandleWaitResultType.Abandoned, objIndex = (int)nativeResult - 0x80 };
            }

            // WAIT_TIMEOUT
            if (nativeResult == 0x102)
            {
                return new KernelObjectHandleWaitResult { type = KernelObjectHandleWaitResultType.Timeout, objIndex = 0 };
            }

            // Any other value, including WAIT_FAILED, becomes Fail with index 0. The native error
            // code is not kept.
            return new KernelObjectHandleWaitResult { type = KernelObjectHandleWaitResultType.Fail, objIndex = 0 };
        }


        #endregion
    }
}
#pragma warning restore 1591
