/*
 * Declares an HCP root identified by a string. It is started with a data path and stopped, and
 * tracks EQC state and a directory. It queries targets, lab groups and group Sdi or Pi data,
 * mostly returning bool with out data.
 */
using static EQCTransferHandle.EQCChannelDataDefine;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IHCP : IEntityObjectRoot<string>
    {
        bool EQCState { get; }

        string HcpDir { get; }

        bool Start(string datPath);

        bool Stop();

        bool HCPQueryTarget(string lotNo, bool isAbroad, out byte[] data);

        /// <summary>
        /// Returns a nullable RespQueryGroups, so null must be handled.
        /// </summary>
        RespQueryGroups? QueryLabGroup(string serial);

        bool QueryGroupSdi(string serial, string lotNo, string groupId, out string data);

        bool QueryGroupPi(string serial, string groupId, QualityControlLevel level, out string data);

        bool PollGroupSdi(string serial, string lotNo, string revision);

        void UpdateEQCState(bool state);

        void NotifyStateChanged(bool isLabXpertIdle);
    }
}
