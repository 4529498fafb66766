/*
 * Event arguments carrying one MorphologyConfigDto, set by the constructor and read-only for
 * handlers.
 */
using System;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class MorphologyCfgArgs : EventArgs
    {
        public MorphologyCfgArgs(MorphologyConfigDto item)
        {
            MorphologyCfgData = item;
        }

        public MorphologyConfigDto MorphologyCfgData { get; private set; }
    }
}
