/*
 * Declares the status and result enumerations that the application layer passes to and from its
 * clients. Every enum except ExhibitModeType carries DataContract and EnumMember attributes, so
 * data-contract serialization writes these values by member name. Renaming a marked member
 * therefore changes the serialized value, and a peer that still uses the old name can no longer
 * read it.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 应用程序状态
    /// </summary>
    [DataContract(Namespace = "http://analyzer-station.example/")]
    public enum AppStatus
    {
        [EnumMember]
        LicenceInvalid,
        [EnumMember]
        LicenceValid,
    }

    /// <summary>
    /// 客户端操作的结果
    /// </summary>
    [DataContract(Namespace = "http://analyzer-station.example/")]
    public enum ClientOperateResult
    {
        [EnumMember]
        Ok,
        [EnumMember]
        InvalidOperation,
        [EnumMember]
        VersionNotSupported
    }

    /// <summary>
    /// PLT报告标准：数据颜色
    /// </summary>
    [DataContract(Namespace = "http://analyzer-station.example/")]
    public enum ColorPosition
    {
        [EnumMember]
        TextColor,
        [EnumMember]
        BkgdColor,
    }

    /// <summary>
    /// 数据库状态
    /// </summary>
    [DataContract(Namespace = "http://analyzer-station.example/")]
    public enum DataBaseStatus
    {
        [EnumMember]
        Intact,
        [EnumMember]
        Damaged,
    }

    /// <summary>
    /// 数据磁盘对数据扩容检查
    /// </summary>
    [DataContract(Namespace = "http://analyzer-station.example/")]
    public enum DiskForDBFreeSpaceResult
    {
        /// <summary>
        /// Enouph and NotEnouph are the member names as serialized, so their spelling is part of
        /// the contract.
        /// </summary>
        [EnumMember]
        Enouph,
        [EnumMember]
        Invalid,
        [EnumMember]
        NotEnouph
    }

    /// <summary>
    /// 化验模式下的类型
    /// </summary>
    public enum ExhibitModeType
    {
        /// <summary>
        /// ExhibitModeType has no data-contract attributes, so it does not take part in that
        /// serialization.
        /// </summary>
        CAL8000,
        BC6000
    }
}
