/*
 * Declares field-only attributes that tag a field with a value of the native commport NetState or
 * VersionStatus enum, plus an empty CellSeriesTypeAttribute marker. Each valued attribute only
 * stores what its constructor receives and exposes it read-only.
 */
using Quavito.Hematology.Libcommport;
using System;
using NativeNetState = Quavito.Hematology.Libcommport.CommportGenericNativeDefine.NetState;
using NativeVersionStatus = Quavito.Hematology.Libcommport.CommportGenericNativeDefine.VersionStatus;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class NativeCommportConvertNetStateAttribute : Attribute
    {
        /// <summary>
        /// The field starts as NET_DISCONNECT, but the only constructor always overwrites it with
        /// the given state.
        /// </summary>
        private NativeNetState nativeState = NativeNetState.NET_DISCONNECT;

        /// <summary>
        /// 获取原生的状态值。
        /// </summary>
        public NativeNetState NativeState
        {
            get { return nativeState; }
        }

        public NativeCommportConvertNetStateAttribute(NativeNetState srcNativeState)
        {
            nativeState = srcNativeState;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    class NativeCommportConvertVersionStatusAttribute : Attribute
    {
        private NativeVersionStatus versionStatus;

        /// <summary>
        /// 获取原生的版本比较状态值
        /// </summary>
        public NativeVersionStatus VersionStatus
        {
            get { return versionStatus; }
        }

        public NativeCommportConvertVersionStatusAttribute(NativeVersionStatus srcVersionStatus)
        {
            versionStatus = srcVersionStatus;
        }
    }

    /// <summary>
    /// 细胞项目类型
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class CellSeriesTypeAttribute : Attribute
    {

    }

}
