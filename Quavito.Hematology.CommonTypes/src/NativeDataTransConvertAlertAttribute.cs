/*
 * Marks a field with a list of DataTransNativeMethods.CrpAlertType values, read and replaced
 * through NativeCrpAlerts; only fields may carry it.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// CrpAlertTypeè½¬æ¢å±æ§ç±»
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class NativeDataTransConvertAlertAttribute : System.Attribute
    {
        /// <summary>
        /// Starts as an empty array, so the parameterless constructor yields no alerts rather than
        /// null.
        /// </summary>
        private DataTransNativeMethods.CrpAlertType[] nativeCrpAlerts = new Libcommport.DataTransNativeMethods.CrpAlertType[0];

        public NativeDataTransConvertAlertAttribute() { }

        public NativeDataTransConvertAlertAttribute(params DataTransNativeMethods.CrpAlertType[] srcNativeMiscAlerts)
        {
            if (null == srcNativeMiscAlerts)
            {
                throw new ArgumentNullException("srcNativeMiscAlerts");
            }

            // The caller's array is kept by reference, not copied; unlike this constructor, the
            // setter below stores null if given it.
            this.nativeCrpAlerts = srcNativeMiscAlerts;
        }

        public DataTransNativeMethods.CrpAlertType[] NativeCrpAlerts
        {
            get
            {
                return this.nativeCrpAlerts;
            }

            set
            {
                this.nativeCrpAlerts = value;
            }
        }
    }
}
