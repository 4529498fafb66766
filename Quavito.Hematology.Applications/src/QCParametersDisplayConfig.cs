/*
 * Holds the QC display parameter names per category (Blood, Body, A1c) together with a Modify
 * flag, and converts them to and from a ConfigStoreDictionary under the QCParametersDisplayConfig
 * template in ParamDisplayConfig.xml. ToConfigObject fills displayParamsInfo from three arrays and
 * a boolean, and ToStoreObject writes the same four keys back. The Modify flag decides what
 * DisplayParamsInfo returns: the stored lists once it is true, otherwise defaults rebuilt on each
 * read. Those defaults are the fixed Blood sequence narrowed to what the instrument service
 * reports for blood-routine instruments, the service's list for Body, and the fixed A1c entry.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 质控显示参数配置。
    /// </summary>
    public class QCParametersDisplayConfig : BaseConfigDataWithFile
    {
        #region Private Fields

        /// <summary>
        /// 配置模版名。
        /// </summary>
        public const string ConfigTemplateName = "QCParametersDisplayConfig";

        /// <summary>
        /// The field map
        /// </summary>
        private static string[] fieldmap = new string[] { "BloodParameters", "BodyParameters", "Modify","A1cParameters" };
        
        /// <summary>
        /// QC显示参数信息
        /// </summary>
        private QCDisplayParamsInfo displayParamsInfo = new QCDisplayParamsInfo();

        /// <summary>
        /// 是否修改过
        /// </summary>
        private bool modify;

        /// <summary>
        /// 血球QC显示参数顺序
        /// </summary>
        private static readonly string[] lJQCblParamsDefaultSequence = new string[]
                {
                        "Wbc",
                        "NeuCount",
                        "LymCount",
                        "MonCount",
                        "EosCount",
                        "BasCount",
                        "NeuPercent",
                        "LymPercent",
                        "MonPercent",
                        "EosPercent",
                        "BasPercent",
                        "Rbc",
                        "Hgb",
                        "Hct",
                        "Mcv",
                        "Mch",
                        "Mchc",
                        "RdwCV",
                        "RdwSD",
                        "NrbcCount",
                        "NrbcPercent",
                        "Plt",
                        "Mpv",
                        "Pdw",
                        "Pct",
                        "Plcc",
                        "Plcr",
                        "Ipf",
                        "RetCount",
                        "RetPercent",
                        "Irf",
                        "Lfr",
                        "Mfr",
                        "Hfr",
                        "Rhe",
                        "PltO",
                        "RbcO",
                        "PltI",
                        "WbcD",
                        "WbcN",
                        "WbcO",
                        "PdwSD",
                        "Mrv",
                        "Rpi",
                        "IpfCount"
                };

        /// <summary>
        /// A1c QC显示参数顺序
        /// </summary>
        private static readonly string[] a1cQcDefaultParams = new string[]
                                                                {
                                                                    "Hba1cNgsp"
                                                                };

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QCParametersDisplayConfig"/> class.
        /// </summary>
        public QCParametersDisplayConfig()
            : base(ConfigTemplateName, "ParamDisplayConfig.xml")
        {
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// 是否修改过。
        /// </summary>
        public bool Modify
        {
            get
            {
                return this.modify;
            }

            // Setting the flag by itself switches what DisplayParamsInfo returns. It does not
            // update displayParamsInfo.Modify, which is set only by ToConfigObject.
            set
            {
                this.modify = value;
            }
        }

        /// <summary>
        /// 质控显示参数
        /// </summary>
        /// <value>
        /// The display parameters.
        /// </value>
        public QCDisplayParamsInfo DisplayParamsInfo
        {
            get
            {
                // While not modified, every read builds a new default object and queries
                // InstrumentTypesConfig and the instrument service twice. Edits made to the
                // returned object are not kept, and the stored lists are ignored.
                if (!Modify)
                {
                    return GetDefaultDisplayParamInfo();
                }
                return displayParamsInfo;
            }

            set
            {
                // A value assigned here is stored and written by ToStoreObject, but reads keep
                // returning defaults until Modify is true.
                this.displayParamsInfo = value;
            }
        }

        /// <summary>
        /// Gets the default dis pay params info.
        /// </summary>
        /// <value>
        /// The default dis pay params info.
        /// </value>
        public QCDisplayParamsInfo DefaultDisplayParamsInfo
        {
            get
            {
                // Always a fresh default object, regardless of Modify.
                return GetDefaultDisplayParamInfo();
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// 将质控显示参数配置节点中的数据转化为当前配置对象。
        /// </summary>
        /// <param name="storeObject">质控显示参数配置节点。</param>
        /// <returns>
        /// 操作是否成功
        /// </returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new System.ArgumentNullException("storeObject");
            }

            // Array entries are read in stored order and replace the Blood list as a whole. An
            // empty array gives an empty list, with no default substituted the way A1c gets one
            // below.
            List<string> bloodOGParams = new List<string>();

            foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
            {
                bloodOGParams.Add(node.ValueNode);
            }

            displayParamsInfo.QCDisplayParams[QCDisplayParamType.Blood] = bloodOGParams;

            List<string> bodyParams = new List<string>();

            foreach (ConfigNode node in storeObject[fieldmap[1]].ArrayNode)
            {
                bodyParams.Add(node.ValueNode);
            }

            displayParamsInfo.QCDisplayParams[QCDisplayParamType.Body] = bodyParams;

            // When bool.TryParse rejects the value it also sets modify to false, so
            // DisplayParamsInfo falls back to defaults. The method then returns false after Blood
            // and Body have already been replaced, leaving the A1c list and
            // displayParamsInfo.Modify as they were.
            if (!bool.TryParse(storeObject[fieldmap[2]].ValueNode, out modify))
            {
                return false;
            }

            displayParamsInfo.Modify = modify;

            List<string> a1cParams = new List<string>();

            foreach (ConfigNode node in storeObject[fieldmap[3]].ArrayNode)
            {
                a1cParams.Add(node.ValueNode);
            }

            // An empty A1c array falls back to the single default entry; ToList copies it, so
            // later edits to the list cannot change the static array.
            displayParamsInfo.QCDisplayParams[QCDisplayParamType.A1c] = a1cParams.Count > 0
                                                                        ? a1cParams
                                                                        : a1cQcDefaultParams.ToList();
            return true;
        }

        /// <summary>
        /// 将当前配置对象中的数据转化为需要存储的质控显示参数配置节点。
        /// </summary>
        /// <returns>
        /// 存储质控显示参数数据的配置数据节点。
        /// </returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary qcParamNode = new ConfigStoreDictionary();

            // Keys are written in the order Blood, Body, Modify, A1c, each array with an empty
            // describe node, and the names match those ToConfigObject reads.
            qcParamNode.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            qcParamNode[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in displayParamsInfo.QCDisplayParams[QCDisplayParamType.Blood])
            {
                qcParamNode[fieldmap[0]].ArrayNode.Add(new ConfigNode(param));
            }

            qcParamNode.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            qcParamNode[fieldmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in displayParamsInfo.QCDisplayParams[QCDisplayParamType.Body])
            {
                qcParamNode[fieldmap[1]].ArrayNode.Add(new ConfigNode(param));
            }

            // bool.ToString gives "True" or "False", both of which bool.TryParse in ToConfigObject
            // accepts.
            qcParamNode.Add(fieldmap[2], new ConfigNode(modify.ToString()));

            qcParamNode.Add(fieldmap[3], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            qcParamNode[fieldmap[3]].ArrayDescribeNode = new ConfigNode(string.Empty);

            foreach (string param in displayParamsInfo.QCDisplayParams[QCDisplayParamType.A1c])
            {
                qcParamNode[fieldmap[3]].ArrayNode.Add(new ConfigNode(param));
            }

            return qcParamNode;
        }

        /// <summary>
        /// 获取默认血检显示参数。
        /// </summary>
        /// <returns>
        /// 默认结果参数。
        /// </returns>
        private static List<string> GetDefaultBlParameters()
        {
            try
            {
                // Only instrument types that belong to the blood-routine series are passed to the
                // service query below.
                InstrumentTypesConfig instrumentTypesConfig = new InstrumentTypesConfig();
                List<InstrumentType> instrumentTypes = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)).ToList();
                IInstrumentService instrumentService = InstrumentService.Instance;

                List<ParamUseType> paramUseTypes = new List<ParamUseType> { ParamUseType.RePort, ParamUseType.RePort };
                List<string> blParamsDefaultSequence = instrumentService.GetParams(paramUseTypes, instrumentTypes,
                    new List<CellSeriesType>() { CellSeriesType.WBC }, ItemType.Blood);

                // Intersect keeps the order of the fixed sequence and drops duplicates and names
                // outside it. For example, if the service returns Plt, Wbc and an unlisted name,
                // the result is Wbc, Plt.
                return lJQCblParamsDefaultSequence.Intersect(blParamsDefaultSequence).ToList();
            }
            catch (System.Exception ex)
            {
                // Exceptions that ExceptionHelper.IsCritialException flags are rethrown with their
                // original stack. Any other failure yields an empty list, so the Blood default
                // becomes empty instead of raising an error.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return new List<string>();
            }
        }

        /// <summary>
        /// 获取默认体检显示参数。
        /// </summary>
        /// <returns>
        /// 默认结果参数。
        /// </returns>
        private static List<string> GetDefaultBdParameters()
        {
            try
            {
                InstrumentTypesConfig instrumentTypesConfig = new InstrumentTypesConfig();
                List<InstrumentType> instrumentTypes = instrumentTypesConfig.InstrumentTypes.Where(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i)).ToList();
                IInstrumentService instrumentService = InstrumentService.Instance;

                List<ParamUseType> paramUseTypes = new List<ParamUseType> { ParamUseType.RePort, ParamUseType.RePort };
                List<string> blParamsDefaultSequence = instrumentService.GetParams(paramUseTypes, instrumentTypes,
                    new List<CellSeriesType>() { CellSeriesType.WBC }, ItemType.Blood);

                // The service result is returned as is, in the service's order and without the
                // fixed-sequence filter applied to the Blood default.
                return blParamsDefaultSequence;
            }
            catch (System.Exception ex)
            {
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                // Non-critical failures give an empty Body default, as in GetDefaultBlParameters.
                return new List<string>();
            }
        }

        /// <summary>
        /// Gets the default display param info.
        /// </summary>
        /// <returns></returns>
        private static QCDisplayParamsInfo GetDefaultDisplayParamInfo()
        {
            // Each call builds a new object. The Blood and Body lists come from two separate
            // service queries, and the A1c list is a fresh copy of the static default.
            QCDisplayParamsInfo paramsInfo = new QCDisplayParamsInfo();

            paramsInfo.QCDisplayParams[QCDisplayParamType.Blood] = GetDefaultBlParameters();
            paramsInfo.QCDisplayParams[QCDisplayParamType.Body] = GetDefaultBdParameters();
            paramsInfo.QCDisplayParams[QCDisplayParamType.A1c] = a1cQcDefaultParams.ToList();

            return paramsInfo;
        }
        #endregion Public Methods
    }
}
