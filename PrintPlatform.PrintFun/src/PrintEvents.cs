using System;

namespace PrintPlatform.PrintFun
{
    public class PrintEvents
    {
        // An event that clients can use to be notified whenever there
        // are printint errors.
        public event EventHandler<PrintErrorEventArgs> PrintError;

        // Here is the static implementation of the "Instance" property.
        private static PrintEvents instance = new PrintEvents();
        /// <summary>
        /// One shared instance for the whole process; handlers attached here stay until they are
        /// removed.
        /// </summary>
        public static PrintEvents Instance
        {
            get
            {
                return instance;
            }
        }

        // Invoke the PrintError event; called whenever printing error
        internal void RaisePrintError(PrintErrorInfo error)
        {
            // With no subscribers the error is dropped without notice.
            if (PrintError != null)
                PrintError(this, new PrintErrorEventArgs(error));
        }
    }
}
