/*
 * Carries the data a monitor finish hands to DeployExamUnit: a list of IVDInfo entries and the
 * LabXpert host info. Both fields start as empty objects, so a new instance returns no nulls, but
 * the setters accept null.
 */
namespace Quavito.Hematology.CommonType
{
    using System.Collections.Generic;
    using Quavito.Hematology.Libcommport;

    /// <summary>
    /// 下位机基本信息
    /// </summary>
    public class ExamUnitInfo
    {
        /// <summary>
        /// 分机列表
        /// </summary>
        private List<IVDInfo> ivdinfo = new List<IVDInfo>();

        /// <summary>
        /// labxpert基本信息
        /// </summary>
        private LabXpertInfo labXpertBasicInfo = new LabXpertInfo();

        /// <summary>
        /// gets或者sets分机列表
        /// </summary>
        public List<IVDInfo> IVDInfo
        {
            get { return this.ivdinfo; }
            set { this.ivdinfo = value; }
        }

        /// <summary>
        ///  gets或者sets labxpert基本信息
        /// </summary>
        public LabXpertInfo LabXpertBasicInfo
        {
            get { return this.labXpertBasicInfo; }
            set { this.labXpertBasicInfo = value; }
        }
    }
}
