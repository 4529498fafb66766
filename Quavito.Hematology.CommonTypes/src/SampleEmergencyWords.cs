/*
 * Defines the emergency levels as string constants, each tagged with the native emergency text
 * that the same level has on the communication side. In each case the tag value is identical to
 * the constant, including the empty string for no emergency.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 定义急诊信息结构，提供4种急诊常量
    /// </summary>
    public class SampleEmergencyWords
    {
        /// <summary>
        /// NONE
        /// </summary>
        [NativeCommportConvertEmergencyState("")]
        public const string EmergencyNone = "";

        /// <summary>
        /// STAT
        /// </summary>
        [NativeCommportConvertEmergencyState("STAT")]
        public const string EmergencySTAT = "STAT";

        /// <summary>
        /// ASAP
        /// </summary>
        [NativeCommportConvertEmergencyState("ASAP")]
        public const string EmergencyASAP = "ASAP";

        /// <summary>
        /// Routine
        /// </summary>
        [NativeCommportConvertEmergencyState("Routine")]
        public const string EmergencyRoutine = "Routine";

    }

    /// <summary>
    /// Usable only on fields, so it can tag the constants above with a native emergency string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class NativeCommportConvertEmergencyStateAttribute : Attribute
    {
        string nativeEmergency = string.Empty;
        /// <summary>
        /// 基因引擎急诊信息
        /// </summary>
        public string NativeEmergency
        {
            get { return this.nativeEmergency; }
        }

        public NativeCommportConvertEmergencyStateAttribute(string srcNativeEmergency)
        {
            // Null is rejected, but an empty string is accepted, as EmergencyNone uses.
            if (srcNativeEmergency == null)
            {
                throw new ArgumentNullException("srcNativeEmergency");
            }

            this.nativeEmergency = srcNativeEmergency;
        }
    }
}
