/*
 * Keeps a last-error value per thread behind a single shared instance, so code can record an
 * ErrorInfo and later read it back on the same thread.
 */
namespace Quavito.Hematology.CoreDomains
{
	using System.Threading;

    /// <summary>
    /// <remarks>
    /// 本类代表了对应于<seealso cref="Thread"/>的出错服务(用以从某线程记录并取得这个线程的最近出错信息)。
    /// </remarks>
    /// </summary>
    public class ErrorService : IErrorService
    {
        static ErrorService instance = new ErrorService();
        /// <summary>
        /// The factory makes every thread start at ErrorInfo.Ok; a value set on one thread is never
        /// seen by another.
        /// </summary>
        static ThreadLocal<ErrorInfo> error = new ThreadLocal<ErrorInfo>(() => ErrorInfo.Ok);
        
        private ErrorService()
        { }

        /// <summary>
        /// 返回本类的强唯一的实例。
        /// </summary>
        public static ErrorService Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 取得或设置最新的出错信息。
        /// </summary>
        public ErrorInfo LastError
        {
            get
            {
                return error.Value;
            }
            set
            {
                error.Value = value;
            }
        }
    }
}
