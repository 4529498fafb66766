/*
 * Declares a control device root identified by a string and tied to an owning IAnalyzer. It
 * carries an IP, a serial number, a rack cache and a device type.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IControlDevice : IEntityObjectRoot<string>
    {
        IAnalyzer Owner { get; }

        string IP { get; }

        string SerialNo { get; }

        IRackCache RackCache { get; }

        ControlDeviceType ControlDeviceType { get; }
    }
}
