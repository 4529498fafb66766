using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LabXpertServices
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="ResearchParamAndGraphicsPrintSetInfo", Namespace="http://quavito.labxpert.com/")]
    [DebuggerStepThrough]
    public class ResearchParamAndGraphicsPrintSetInfo : IEquatable<ResearchParamAndGraphicsPrintSetInfo> , IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;

        private string[] A1cParamsField;

        private string[] BdResearchParamsField;

        private string[] BlResearchParamsField;

        private bool IsPrintResearchGraphicField;

        public static bool operator ==(ResearchParamAndGraphicsPrintSetInfo obj1, ResearchParamAndGraphicsPrintSetInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ResearchParamAndGraphicsPrintSetInfo obj1, ResearchParamAndGraphicsPrintSetInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ResearchParamAndGraphicsPrintSetInfo);
        }

        #region IEquatable<ResearchParamAndGraphicsPrintSetInfo> 成员

        public bool Equals(ResearchParamAndGraphicsPrintSetInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return
                CollectionAdditory.OrderedEquals(this.BlResearchParams, other.BlResearchParams) &&
                CollectionAdditory.OrderedEquals(this.BdResearchParams, other.BdResearchParams) &&
                this.IsPrintResearchGraphic == other.IsPrintResearchGraphic &&
                CollectionAdditory.OrderedEquals(this.A1cParams, other.A1cParams);
        }

        #endregion

        public override int GetHashCode()
        {
            return this.IsPrintResearchGraphic.GetHashCode();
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
        public string[] A1cParams
        {
            get
            {
                return this.A1cParamsField;
            }
            set
            {
                this.A1cParamsField = value;
            }
        }

        [DataMember]
        public string[] BdResearchParams
        {
            get
            {
                return this.BdResearchParamsField;
            }
            set
            {
                this.BdResearchParamsField = value;
            }
        }

        [DataMember]
        public string[] BlResearchParams
        {
            get
            {
                return this.BlResearchParamsField;
            }
            set
            {
                this.BlResearchParamsField = value;
            }
        }

        [DataMember]
        public bool IsPrintResearchGraphic
        {
            get
            {
                return this.IsPrintResearchGraphicField;
            }
            set
            {
                this.IsPrintResearchGraphicField = value;
            }
        }
    }
}
