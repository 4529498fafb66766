/*
 * Describes one IVD instrument as settable properties: owner, protocol, endpoint, channel, name,
 * serial number, instrument type and exchange directories. IVDType is derived from InstrumentType
 * on each read. IsSupportAnalyzeModeGroup asks InstrumentTypeHelper which analyze mode groups that
 * type has.
 */
using System;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    internal class IVD:  IIVD
    {
        #region property values
        #region IIVD Members

        public IAnalyzer Owner { get; set; }

        public string ProtocolType { get; set; }

        public string IP { get; set; }

        public int Port { get; set; }

        public AnalyzerChannelType Channel { get; set; }

        public string Name { get; set; }

        public string SerialNo { get; set; }

        

        /// <summary>
        /// The series are checked in the order CRP, smear, blood routine. A type listed in several
        /// series takes the first match, and a type listed in none gives None.
        /// </summary>
        public IVDType IVDType
        {
            get 
            {
                if (InstrumentSerials.CRPSerial.HasInstrument(this.InstrumentType))
                {
                    return CommonTypes.IVDType.CRP;
                }
                if (InstrumentSerials.SmearSerial.HasInstrument(this.InstrumentType))
                {
                    return CommonTypes.IVDType.SMST;
                }
                if (InstrumentSerials.BloodRoutineSerial.HasInstrument(this.InstrumentType))
                {
                    return CommonTypes.IVDType.BloodRoutine;
                }
                return CommonTypes.IVDType.None;
            }
            
        }

        public InstrumentType InstrumentType { get; set; }

        public string ReceiveDir { get; set; }

        public string SendDir { get; set; }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// The defaults are no owner, empty strings, port 0, the CellaVision channel and MC80, so a
        /// fresh IVD reports whatever IVDType MC80 maps to.
        /// </summary>
        public IVD()
        {
            this.Owner = null;
            this.ProtocolType = string.Empty;
            this.IP = string.Empty;
            this.Port = 0;
            this.Channel = AnalyzerChannelType.CellaVisionChannel;
            this.Name = string.Empty;
            this.SerialNo = string.Empty;
            this.InstrumentType = InstrumentType.MC80;
            this.ReceiveDir = string.Empty;
            this.SendDir = string.Empty;

        }
        #endregion

        //判断仪器类型是否支持相应的分析模式组
        public bool IsSupportAnalyzeModeGroup(AnalyzeModeGroup group)
        {
            // Looked up on each call from the current InstrumentType; the answer is plain
            // membership in the returned groups.
            var groups= InstrumentTypeHelper.GetAnalyeModeGroup(this.InstrumentType);
            return groups.Contains(group);
        }
    }
}
