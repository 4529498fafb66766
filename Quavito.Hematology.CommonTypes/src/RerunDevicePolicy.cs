/*
 * Declares two field-only attributes and a helper that returns the change-instrument ID text
 * attached to each RerunDevicePolicy value. The helper reads the attributes once, when the class
 * is first used, and answers later calls from that dictionary.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class NativeRerunDevicePolicyConvertAttribute : Attribute
    {
        AutoExamChannelNativeMethods.RerunInstrumentPolicy nativePolicy;

        /// <summary>
        /// Pairs the tagged field with a native policy value, fixed here and read back through
        /// NativePolicy.
        /// </summary>
        public NativeRerunDevicePolicyConvertAttribute(AutoExamChannelNativeMethods.RerunInstrumentPolicy srcNativePolicy)
        {
            this.nativePolicy = srcNativePolicy;
        }

        public AutoExamChannelNativeMethods.RerunInstrumentPolicy NativePolicy
        {
            get
            {
                return nativePolicy;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    class RerunDevicePolicyAttribute : Attribute
    {
        string changeInstrumentIds = string.Empty;

        public RerunDevicePolicyAttribute(string srcChangeInstrumentIds)
        {
            if (srcChangeInstrumentIds == null)
            {
                // Null is rejected, so ChangeInstrumentIds is never null for a constructed
                // attribute.
                throw new ArgumentNullException("srcChangeInstrumentIds");
            }

            changeInstrumentIds = srcChangeInstrumentIds;
        }

        public string ChangeInstrumentIds
        {
            get
            {
                return this.changeInstrumentIds;
            }
        }
    }

    public static class RerunDevicePolicyHelper
    {
        /// <summary>
        /// Built once during type initialization from the fields of the RerunDevicePolicy enum.
        /// </summary>
        static Dictionary<RerunDevicePolicy, RerunDevicePolicyAttribute> attributes = ReflectionHelper.ReadStaticAttributes<RerunDevicePolicy, RerunDevicePolicyAttribute>(typeof(RerunDevicePolicy));

        public static string GetChangeInstrumentIds(this RerunDevicePolicy policy)
        {
            // A policy value with no RerunDevicePolicyAttribute yields an empty string rather than
            // null or an exception.
            RerunDevicePolicyAttribute attribute = attributes.ContainsKey(policy) ? attributes[policy] : null;

            if (attribute != null)
            {
                return attribute.ChangeInstrumentIds;
            }

            return string.Empty;
        }
    }
}
