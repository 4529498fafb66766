/*
 * Defines data-contract models for QC batches. The base class lists its two derived models as
 * known types so that either can be serialized where the base type is declared. The XB batch model
 * holds a set model and channel list and gets a fresh GUID string as Version whenever its
 * constructor runs. A set model comes from one of three sources: copied from an IXBQCBatch, taken
 * from the Empty marker with IsEmpty true, or built by CreateDefault from fixed reference limits
 * and ranges converted into the currently configured units.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// QcBatchModelBase
    /// </summary>
    [DataContract(Namespace = "http://datacontract.example/")]
    [KnownType(typeof(XBQCBatchModel))]
    [KnownType(typeof(LJQCBatchModel))]
    public class QCBatchModelBase
    {

    }

    /// <summary>
    /// XBQCBatchModel
    /// </summary>
    [DataContract(Namespace = "http://datacontract.example/")]
    public class XBQCBatchModel : QCBatchModelBase
    {
        /// <summary>
        /// DataContractSerializer does not run constructors, so a deserialized instance keeps the
        /// Version carried in the data, while each new instance gets a new one.
        /// </summary>
        public XBQCBatchModel()
        {
            this.Version = GuidCreator.NewGuid().ToString();
        }

        public static XBQCBatchModel Empty
        {
            // Each read returns a new instance with its own Version and an Empty set model rather
            // than null; ChannelInfo stays null.
            get { return new XBQCBatchModel() { QCSetInfo = QCXBSetModel.Empty }; }
        }

        /// <summary>
        /// Version
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// QCSetInfo
        /// </summary>
        [DataMember]
        public QCXBSetModel QCSetInfo { get; set; }

        /// <summary>
        /// ChannelInfo
        /// </summary>
        [DataMember]
        public List<QCChannelInfo> ChannelInfo { get; set; }
    }

    /// <summary>
    /// QCXBSetModel
    /// </summary>
    [DataContract(Namespace = "http://datacontract.example/")]
    public class QCXBSetModel
    {
        /// <summary>
        /// QCXBSetModel
        /// 1.RefLimits
        /// 2.Conditions
        /// 3.CurrentNo
        /// </summary>
        public QCXBSetModel(IXBQCBatch batch)
        {
            this.Identifier = batch.Identifier;
            this.QCInstrumentInfo = batch.InstrumentInfo;
            this.SamplesPerPoint = batch.SamplesPerPoint;
            this.InputPerson = batch.InputPerson;
            // Useable is true only when the batch state is InUse; any other state gives false.
            this.Useable = batch.State == QCBatchState.InUse;
            // Only the first channel's reference limits are used; a null or empty channel list
            // yields an empty list, so RefLimits is not left null by this path.
            if (batch.Channels != null && batch.Channels.Count > 0)
            {
                this.RefLimits = batch.Channels[0].RefLimitsInCurrentUnit;
            }
            else
            {
                this.RefLimits = new List<QCParamRefLimit>();
            }
            this.Conditions = batch.ConditionsInCurrentUnit;
            this.CurrentNo = batch.CurrentPoints;
            // IsEmpty false marks a model taken from a real batch, unlike the Empty instance.
            this.IsEmpty = false;
        }

        /// <summary>
        /// Private, so outside code gets a blank model only through Empty or CreateDefault; all
        /// members keep their defaults, with null lists and zero counts.
        /// </summary>
        private QCXBSetModel() { }

        public static QCXBSetModel Empty
        {
            // Each read builds a new instance, so callers such as CreateDefault can change it
            // without affecting other users of Empty.
            get { return new QCXBSetModel() { IsEmpty = true }; }
        }

        /// <summary>
        ///  Empty
        /// </summary>
        [DataMember]
        public bool IsEmpty { get; set; }

        /// <summary>
        ///  Identifier
        /// </summary>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// 仪器信息
        /// </summary>
        [DataMember]
        public QCInstrumentInfo QCInstrumentInfo { get; set; }

        /// <summary>
        /// 录入人
        /// </summary>
        [DataMember]
        public string InputPerson { get; set; }

        /// <summary>
        ///  Useable
        /// </summary>
        [DataMember]
        public bool Useable { get; set; }

        /// <summary>
        /// 批质控参数控制限
        /// </summary>
        [DataMember]
        public IList<QCParamRefLimit> RefLimits { get; set; }

        /// <summary>
        /// 批质控参数范围限值
        /// </summary>
        [DataMember]
        public IList<ParamRange> Conditions { get; set; }

        /// <summary>
        /// 批质控每个点包含的样本数
        /// </summary>
        [DataMember]
        public int SamplesPerPoint { get; set; }

        /// <summary>
        /// 批质控当前点数
        /// </summary>
        [DataMember]
        public int CurrentNo { get; set; }

        /// <summary>
        /// Starts from Empty, fills fixed defaults and clears IsEmpty last, so the result is a
        /// complete template that is still not Useable and has zero points.
        /// </summary>
        public static QCXBSetModel CreateDefault()
        {
            var model = QCXBSetModel.Empty;
            model.Useable = false;
            model.SamplesPerPoint = 20;
            // These values are given in the units written next to them and are rewritten into the
            // current units below.
            model.RefLimits = new List<QCParamRefLimit>()
                                      {
                                          new QCParamRefLimit(){ParamName = "Mcv", RefValue = 89.5, Limit = 2.7, Unit = "fL"},
                                          new QCParamRefLimit(){ParamName = "Mch", RefValue = 30.5, Limit = 0.9, Unit = "pg"},
                                          new QCParamRefLimit(){ParamName = "Mchc", RefValue = 340, Limit = 10, Unit = "g/L"}
                                      };
            model.Conditions = new List<ParamRange>()
                                      {
                                          new ParamRange(){ParamName = "Rbc", LowValue = 1, HighValue = 8, Unit = "10^12/L"},
                                          new ParamRange(){ParamName = "Mcv", LowValue = 50, HighValue = 150, Unit = "fL"},
                                          new ParamRange(){ParamName = "Mch", LowValue = 20, HighValue = 40, Unit = "pg"},
                                          new ParamRange(){ParamName = "Mchc", LowValue = 240, HighValue = 440, Unit = "g/L"}
                                      };
            // Each limit and range is converted in place to the unit currently configured for its
            // ParamName. For example, if the current unit for Mchc is not g/L, RefValue 340 and
            // Limit 10 are rescaled from g/L.
            var paramUnitDic = UnitContext.Instance.CurrentParamUnit;
            foreach (var item in model.RefLimits)
            {
                UnitConvertor.ConvertUnit(item, UnitContext.GetParamUnit(paramUnitDic, item.ParamName));
            }
            foreach (var item in model.Conditions)
            {
                UnitConvertor.ConvertUnit(item, UnitContext.GetParamUnit(paramUnitDic, item.ParamName));
            }
            // CurrentNo 0 means no points have been collected in this template yet.
            model.CurrentNo = 0;
            model.IsEmpty = false;

            return model;
        }
    }
}
