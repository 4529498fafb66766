namespace Quavito.Hematology.CommonTypes
{
    using System.IO;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// The class HemaLoggerAdapter
    /// </summary>
    public class HemaLoggerAdapter
    {
        /// <summary>
        /// hema tracer
        /// </summary>
        private static DateFileTracer hemaTracer = null;

        /// <summary>
        /// lock
        /// </summary>
        private static object hemaTracerLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="HemaLoggerAdapter"/> class.
        /// </summary>
        public HemaLoggerAdapter()
        {
        }

        /// <summary>
        /// init hema logger
        /// </summary>
        /// <param name="logDir">
        /// log dir
        /// </param>
        /// <param name="hemaLogDirName">
        /// hema log dir
        /// </param>
        /// <param name="expireTime">
        /// expire time
        /// </param>
        public static void InitHemaLoggerAdapter(string logDir, string hemaLogDirName, int expireTime)
        {
            // The first successful call sets up the tracer, and later calls return here whatever
            // arguments they pass. The lock keeps concurrent first calls from creating two
            // tracers.
            lock (hemaTracerLock)
            {
                if (hemaTracer != null)
                {
                    return;
                }
                string hemaDir = Path.Combine(logDir, hemaLogDirName);
                // hemaLogDirName names both the tracer and its subfolder. If AddFileTracer throws,
                // hemaTracer stays null and the next call tries again.
                hemaTracer = (DateFileTracer)Tracers.Instance.AddFileTracer(hemaLogDirName, hemaDir, TracerType.DB, expireTime);
            }
        }
    }
}
