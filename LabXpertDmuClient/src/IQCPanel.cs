/*
 * QC panel contract: supply its command bar menu items, and accept an instrument's serial number,
 * channel type and instrument type.
 */
using System.Collections.Generic;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public interface IQCPanel
    {
        List<QCCommandBarItem> GetMenus();

        void SetInstrument(string srcSerialNo, InstrumentQCChannelType srcInstrumentQCChannelType, InstrumentType instrumentType);
    }
}
