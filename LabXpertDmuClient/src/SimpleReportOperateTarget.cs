/*
 * Provides a fixed set of shared report-selection targets, each holding a list of report types.
 * Callers pick a target through the static properties and read its Reports list, and no instances
 * can be made outside the class.
 */
using System.Collections.Generic;


using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    class SimpleReportOperateTarget : IReportOperateTarget
    {
        /// <summary>
        /// Private so that the static instances below are the only ones.
        /// </summary>
        private SimpleReportOperateTarget() { }

        private List<ReportType> reports;

        /// <summary>
        /// Takes its list from SampleModelDto.ValidReportTypes once, when the class is initialized.
        /// </summary>
        private static SimpleReportOperateTarget all = new SimpleReportOperateTarget()
        {
            reports = SampleModelDto.ValidReportTypes
        };

        private static SimpleReportOperateTarget bloodRoutine = new SimpleReportOperateTarget()
        {
            reports = new List<ReportType>() { ReportType.BloodRoutine }
        };

        private static SimpleReportOperateTarget a1c = new SimpleReportOperateTarget()
        {
            reports = new List<ReportType>() { ReportType.HbA1c }
        };

        public static SimpleReportOperateTarget All
        {
            get { return SimpleReportOperateTarget.all; }
        }

        public static SimpleReportOperateTarget BloodRoutine
        {
            get { return SimpleReportOperateTarget.bloodRoutine; }
        }

        public static SimpleReportOperateTarget A1c
        {
            get { return SimpleReportOperateTarget.a1c; }
        }
        /// <summary>
        /// Returns the same instance as BloodRoutine, so both select only ReportType.BloodRoutine.
        /// </summary>
        public static SimpleReportOperateTarget Refgroup
        {
            get { return SimpleReportOperateTarget.bloodRoutine; }
        }
        /// <summary>
        /// Returns the stored list itself rather than a copy.
        /// </summary>
        public List<ReportType> Reports
        {
            get { return reports; }
        }
    }
}
