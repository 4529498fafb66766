using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    ///     guid生成器
    /// </summary>
    public class GuidCreator
    {
        /// <summary>
        ///     私有化构造
        /// </summary>
        private GuidCreator()
        {
        }

        /// <summary>
        ///     生成符合多线程的Guid
        /// </summary>
        /// <returns>Guid</returns>
        public static Guid NewGuid()
        {
            // Delegates to SequentialGuid. The private constructor means the class is only used
            // through this static method.
            return SequentialGuid.NewGuid();
        }
    }
}
