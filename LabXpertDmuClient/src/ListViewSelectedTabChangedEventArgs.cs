/*
 * Event arguments that carry a settable list of strings through Cols.
 */
using System;
using System.Collections.Generic;


namespace LabXpertDmuClient
{
    public class ListViewSelectedTabChangedEventArgs : EventArgs
    {
        public List<string> Cols
        {
            get;
            set;
        }
    }
}
