namespace Quavito.Hematology.Logger
{
    using System;

    /// <summary>
    /// Carries one line written to a log.
    /// </summary>
    public class StringInfoEventArgs : EventArgs
    {
        public StringInfoEventArgs(string info)
        {
            this.Info = info;
        }

        public string Info { get; private set; }
    }
}
