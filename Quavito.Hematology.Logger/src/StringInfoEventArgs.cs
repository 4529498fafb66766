using System;

namespace Quavito.Hematology.Logger
{
    /// <summary>
    /// Carries one line the logger has just written.
    /// </summary>
    public class StringInfoEventArgs : EventArgs
    {
        private readonly string info;

        public StringInfoEventArgs(string info)
        {
            this.info = info;
        }

        public string Info
        {
            get { return this.info; }
        }
    }
}
