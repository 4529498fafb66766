using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PrintTemplateParam", Namespace = "http://labxpert.example/")]
    [DebuggerStepThrough]
    public class PrintTemplateParam : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        private string AnalyzerDisplayField;

        private bool HasHistoryResultField;

        private bool HasImageField;

        private bool HasReportExplainField;

        private string PrintTitleField;

        private int TotalPagesField;

        /// <summary>
        /// 创建<see cref="PrintTemplateParam"/>的新实例
        /// </summary>
        public PrintTemplateParam()
        {

        }

        /// <summary>
        /// 复制一个对象
        /// </summary>
        /// <param name="param"></param>
        public PrintTemplateParam(PrintTemplateParam param)
        {
            this.Set(param);
        }

        /// <summary>
        /// 设置对象属性的值
        /// </summary>
        /// <param name="param"></param>
        public void Set(PrintTemplateParam param)
        {
            this.HasImage = param.HasImage;
            this.TotalPages = param.TotalPages;
            this.PrintTitle = param.PrintTitle;
            this.HasReportExplain = param.HasReportExplain;
            this.HasHistoryResult = param.HasHistoryResult;
            this.AnalyzerDisplay = param.AnalyzerDisplay;
        }

        public static bool operator ==(PrintTemplateParam obj1, PrintTemplateParam obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(PrintTemplateParam obj1, PrintTemplateParam obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(PrintTemplateParam other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return
                this.HasImage == other.HasImage &&
                this.TotalPages == other.TotalPages &&
                this.PrintTitle == other.PrintTitle &&
                this.HasReportExplain == other.HasReportExplain &&
                this.HasHistoryResult == other.HasHistoryResult &&
                this.AnalyzerDisplay == other.AnalyzerDisplay;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PrintTemplateParam);
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "{1}{0}{2}{0}{3}{0}{4}{0}{5}",
                ";",
                this.HasImage.ToString(),
                this.TotalPages.ToString(),
                this.PrintTitle,
                this.HasReportExplain.ToString(),
                this.HasHistoryResult.ToString());
        }

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string AnalyzerDisplay
        {
            get
            {
                return this.AnalyzerDisplayField;
            }
            set
            {
                this.AnalyzerDisplayField = value;
            }
        }

        [DataMember]
        public bool HasHistoryResult
        {
            get
            {
                return this.HasHistoryResultField;
            }
            set
            {
                this.HasHistoryResultField = value;
            }
        }

        [DataMember]
        public bool HasImage
        {
            get
            {
                return this.HasImageField;
            }
            set
            {
                this.HasImageField = value;
            }
        }

        [DataMember]
        public bool HasReportExplain
        {
            get
            {
                return this.HasReportExplainField;
            }
            set
            {
                this.HasReportExplainField = value;
            }
        }

        [DataMember]
        public string PrintTitle
        {
            get
            {
                return this.PrintTitleField;
            }
            set
            {
                this.PrintTitleField = value;
            }
        }

        [DataMember]
        public int TotalPages
        {
            get
            {
                return this.TotalPagesField;
            }
            set
            {
                this.TotalPagesField = value;
            }
        }
    }

    [DataContract(Name = "PrintLaboratoryParam", Namespace = "http://labxpert.example/")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    public class PrintLaboratoryParam : IExtensibleDataObject
    {

        public const string defaultLogoFileName = @"defaultLogo.png";
        public const string defaultManufacturerFileName = "manufacturer.jpg";

        private ExtensionDataObject extensionDataField;

        private string FirstRowTextField;

        private string LogoFileNameField;

        private string SecondRowTextField;

        private string ThirdRowTextField;

        public PrintLaboratoryParam()
        {
        }

        /// <summary>
        /// 将源对象的属性值，复制到目标对象中
        /// </summary>
        /// <param name="param"></param>
        public PrintLaboratoryParam(PrintLaboratoryParam param)
        {
            FirstRowText = param.FirstRowText;
            SecondRowText = param.SecondRowText;
            ThirdRowText = param.ThirdRowText;
            LogoFileName = param.LogoFileName;
        }

        public static bool operator ==(PrintLaboratoryParam obj1, PrintLaboratoryParam obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(PrintLaboratoryParam obj1, PrintLaboratoryParam obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(PrintLaboratoryParam other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.FirstRowText == other.FirstRowText &&
                this.SecondRowText == other.SecondRowText &&
                this.ThirdRowText == other.ThirdRowText &&
                this.LogoFileName == other.LogoFileName;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PrintLaboratoryParam);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(@"PrintLaboratoryParam({1}{0}{2}{0}{3}{0}{4})",
                ";", FirstRowText, SecondRowText, ThirdRowText, LogoFileName);
        }

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string FirstRowText
        {
            get
            {
                return this.FirstRowTextField;
            }
            set
            {
                this.FirstRowTextField = value;
            }
        }

        [DataMember]
        public string LogoFileName
        {
            get
            {
                return this.LogoFileNameField;
            }
            set
            {
                this.LogoFileNameField = value;
            }
        }

        [DataMember]
        public string SecondRowText
        {
            get
            {
                return this.SecondRowTextField;
            }
            set
            {
                this.SecondRowTextField = value;
            }
        }

        [DataMember]
        public string ThirdRowText
        {
            get
            {
                return this.ThirdRowTextField;
            }
            set
            {
                this.ThirdRowTextField = value;
            }
        }
    }

    [DataContract(Name = "QCDisplayParamsInfo", Namespace = "http://qc.example/")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    public class QCDisplayParamsInfo : IEquatable<QCDisplayParamsInfo>, IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        private Dictionary<QCDisplayParamType, string[]> QCDisplayParamsField;

        public QCDisplayParamsInfo(QCDisplayParamsInfo src)
        {
            if (null == src)
            {
                this.QCDisplayParams = new Dictionary<QCDisplayParamType, string[]>();
                return;
            }
            this.QCDisplayParams = src.QCDisplayParams.ToDictionary(p => p.Key, p => p.Value.ToArray());
        }

        public static bool operator ==(QCDisplayParamsInfo obj1, QCDisplayParamsInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCDisplayParamsInfo obj1, QCDisplayParamsInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 根据显示的类型获取绑定的参数集合
        /// </summary>
        /// <param name="displayType">显示的类型</param>
        /// <returns></returns>
        public List<string> GetQcDisplayParams(QCDisplayParamType displayType)
        {
            string[] strData = null;
            if (QCDisplayParams.TryGetValue(displayType, out strData) && strData != null)
            {
                return strData.ToList();
            }
            return new List<string>();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCDisplayParamsInfo);
        }

        public bool Equals(QCDisplayParamsInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            if (!CollectionAdditory.UniqueCollectionEquals<QCDisplayParamType>(this.QCDisplayParams.Keys, other.QCDisplayParams.Keys))
            {
                return false;
            }

            foreach (var displayType in this.QCDisplayParams.Keys)
            {
                if (!CollectionAdditory.OrderedEquals<string>(this.QCDisplayParams[displayType],
                    other.QCDisplayParams[displayType]))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return this.QCDisplayParams == null
                       ? 0
                       : this.QCDisplayParams.Count;
        }

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public Dictionary<QCDisplayParamType, string[]> QCDisplayParams
        {
            get
            {
                return this.QCDisplayParamsField;
            }
            set
            {
                this.QCDisplayParamsField = value;
            }
        }
    }
}
