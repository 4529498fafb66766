using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Pairs the process ID and thread ID that own a window; the process ID is kept in First and
    /// the thread ID in Second.
    /// </summary>
    public class HwndProcessThreadIDPair : Pair<uint, uint>
    {
        /// <summary>
        /// Builds a HWND dependence as a pair of process and thread ID.
        /// </summary>
        /// <param name="processID">The id of process.</param>
        /// <param name="threadID">The id of thread.</param>
        public HwndProcessThreadIDPair(uint processID, uint threadID)
            : base(processID, threadID)
        {
        }

        /// <summary>
        /// Gets or sets the process ID.
        /// </summary>
        /// <value>The process ID.</value>
        public uint ProcessID
        {
            // ProcessID is only a view of First, so setting either one changes the other.
            get { return First; }
            set { First = value; }
        }

        /// <summary>
        /// Gets or sets the thread ID.
        /// </summary>
        /// <value>The thread ID.</value>
        public uint ThreadID
        {
            // ThreadID is only a view of Second, so setting either one changes the other.
            get { return Second; }
            set { Second = value; }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "string.Format(System.IFormatProvider,System.String,System.Object[])", Justification = "Format string is local constant string.")]
        public override string ToString()
        {
            // Both IDs are printed in decimal using the current culture.
            return string.Format(CultureInfo.CurrentCulture,
                "HwndProcessThreadID(ProcessID={0}, ThreadID={1})",
                ProcessID,
                ThreadID);
        }
    }
}
