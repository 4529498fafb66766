using System;

namespace PrintPlatform.PrintFun
{
    // This type defines event data for printing error events.
    //
    public class PrintErrorEventArgs : EventArgs
    {
        private PrintErrorInfo info;

        /// <summary>
        /// Carries a copy of the error value passed to PrintEvents.RaisePrintError.
        /// </summary>
        public PrintErrorEventArgs(PrintErrorInfo info)
        {
            this.info = info;
        }

        // Our PrintError event handler can ask for the Error and handle it accordingly
        public PrintErrorInfo ErrorInfo
        {
            get { return info; }
        }
    }
}
