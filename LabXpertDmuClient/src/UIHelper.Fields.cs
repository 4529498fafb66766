/*
 * Static lookup tables and image resources used by the partial UIHelper class for the sample list
 * view, chromatograph peaks, control tips and QC status text. Most tables map an enum value to a
 * resource string key of the form IDS_..., or to a bitmap or another enum. All fields are static,
 * so one copy is shared by every caller. C# runs static field initializers in textual order within
 * a file, so the bitmaps here are assigned before the Init calls below them. Across partial files
 * that order is not defined.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.CustomControls;
using System.Threading;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.Properties;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public static partial class UIHelper
    {
        private static double invalidValue = -100000.0;
        /// <summary>
        /// A dash followed by a space.
        /// </summary>
        private static string strPrefix = "- ";
        /// <summary>
        /// Holds a single dash with no space, despite its name.
        /// </summary>
        private static string strSpace = "-";

        #region Sample List View Related

        /// <summary>
        /// The values are implicit, 0 to 3. Both is 3, which equals OnlyDanger and OnlyParamAudit
        /// combined numerically, but the enum is not marked Flags.
        /// </summary>
        private enum ParamImageCombinatin
        {
            None,
            OnlyDanger,
            OnlyParamAudit,
            Both,
        }

        /// <summary>
        /// Backed by long because SamplePrinted (0x100000000) and HalfSamplePrinted need bit 32 and
        /// bit 33, which overflow a 32-bit int. Flags combine by bitwise OR. For example, Danger |
        /// STAT | ManualAudited gives 0x1 + 0x1000 + 0x20000 = 0x21001.
        /// </summary>
        [Flags]
        private enum SampleStateImageCombination : long
        {
            /// <summary>
            /// Zero means no flag is set. Enum.HasFlag(None) returns true for any value, so test
            /// None by equality instead.
            /// </summary>
            None = 0,
            Danger = 0x1,
            TATAlarm = 0x100,
            STAT = 0x1000,
            ASAP = 0x2000,
            /// <summary>
            /// Each audit kind has a full bit here and a half bit three positions higher (0x10000
            /// pairs with 0x80000), so a combination can carry both for one kind.
            /// </summary>
            AutoAudited = 0x10000,
            ManualAudited = 0x20000,
            MicroCheckAudited = 0x40000,
            HalfAutoAudited = 0x80000,
            HalfManualAudited = 0x100000,
            HalfMicroCheckAudited = 0x200000,
            /// <summary>
            /// Transmission uses bits 24 and 25, leaving bits 22 and 23 unused between the audit
            /// group and this one.
            /// </summary>
            Transmited = 0x01000000,
            HalfTransmited = 0x02000000,
            SamplePrinted = 0x100000000,
            HalfSamplePrinted = 0x200000000,
        }

        /// <summary>
        /// These three bitmaps are assigned before paramStateImages and sampleStateResourceImages
        /// in textual order, so the Init methods below can see them if they read them.
        /// </summary>
        private static Bitmap DangerImage = Resources.ListStatus_PanicValue;
        private static Bitmap ParamAuditImage = Resources.ListStatus_Validate;
        private static Bitmap EmptyImage = Resources.Empty;
        /// <summary>
        /// Keyed by the four ParamImageCombinatin states and built once, when the type is
        /// initialized.
        /// </summary>
        private static Dictionary<ParamImageCombinatin, Bitmap> paramStateImages = InitParamStateImages();
        /// <summary>
        /// Starts empty. Entries are keyed by the combined SampleStateImageCombination value, so
        /// each distinct OR of flags is a separate key.
        /// </summary>
        private static Dictionary<SampleStateImageCombination, Bitmap> sampleStateTableViewImages = new Dictionary<SampleStateImageCombination, Bitmap>();
        /// <summary>
        /// Starts empty, like the table-view cache above, but it is kept apart so the detail view
        /// has its own entries per flag combination.
        /// </summary>
        private static Dictionary<SampleStateImageCombination, Bitmap> sampleStateDetailViewImages = new Dictionary<SampleStateImageCombination, Bitmap>();
        /// <summary>
        /// Filled once by InitSampleStateResourceImages during type initialization. An exception
        /// thrown there would surface as a TypeInitializationException on any later use of
        /// UIHelper.
        /// </summary>
        private static Dictionary<SampleStateImageCombination, Bitmap> sampleStateResourceImages = InitSampleStateResourceImages();
        #endregion

        #region Chromatograph Related

        /// <summary>
        /// Maps each of the 26 listed ChromatoPeakType values to the ChromatoGraphPeakType of the
        /// same name. Reading an unlisted value with the indexer throws KeyNotFoundException.
        /// Adding a duplicate key to this initializer would throw ArgumentException during type
        /// initialization, which breaks the whole class.
        /// </summary>
        private static Dictionary<ChromatoPeakType, ChromatoGraphPeakType> PeakTypeMap = new Dictionary<ChromatoPeakType, ChromatoGraphPeakType>()
        {
            { ChromatoPeakType.A1a, ChromatoGraphPeakType.A1a },
            { ChromatoPeakType.A1b, ChromatoGraphPeakType.A1b },
            { ChromatoPeakType.F, ChromatoGraphPeakType.F },
            { ChromatoPeakType.La1c, ChromatoGraphPeakType.La1c },
            { ChromatoPeakType.Sa1c, ChromatoGraphPeakType.Sa1c },
            { ChromatoPeakType.A0, ChromatoGraphPeakType.A0 },
            { ChromatoPeakType.P00, ChromatoGraphPeakType.P00 },
            { ChromatoPeakType.P01, ChromatoGraphPeakType.P01 },
            { ChromatoPeakType.P02, ChromatoGraphPeakType.P02 },
            { ChromatoPeakType.P03, ChromatoGraphPeakType.P03 },
            { ChromatoPeakType.P04, ChromatoGraphPeakType.P04 },
            { ChromatoPeakType.P05, ChromatoGraphPeakType.P05 },
            { ChromatoPeakType.P06, ChromatoGraphPeakType.P06 },
            { ChromatoPeakType.P07, ChromatoGraphPeakType.P07 },
            { ChromatoPeakType.P08, ChromatoGraphPeakType.P08 },
            { ChromatoPeakType.P09, ChromatoGraphPeakType.P09 },
            { ChromatoPeakType.P10, ChromatoGraphPeakType.P10 },
            { ChromatoPeakType.P11, ChromatoGraphPeakType.P11 },
            { ChromatoPeakType.P12, ChromatoGraphPeakType.P12 },
            { ChromatoPeakType.P13, ChromatoGraphPeakType.P13 },
            { ChromatoPeakType.P14, ChromatoGraphPeakType.P14 },
            { ChromatoPeakType.P15, ChromatoGraphPeakType.P15 },
            { ChromatoPeakType.D, ChromatoGraphPeakType.D },
            { ChromatoPeakType.S, ChromatoGraphPeakType.S },
            { ChromatoPeakType.C, ChromatoGraphPeakType.C },
            { ChromatoPeakType.Variant, ChromatoGraphPeakType.Variant },
        };

        #endregion

        #region Control Related

        /// <summary>
        /// True maps to an empty key. False and IsEditting share the
        /// start-fail message. Every other listed failure falls back to the generic IDS_FAIL.
        /// </summary>
        private static Dictionary<OperateResult, string> SampleEditStatusTipMap = new Dictionary<OperateResult, string>()
        {
            { OperateResult.True, string.Empty },
            { OperateResult.NotExist, "IDS_NOTE_SAMPLE_WAS_DELETED" },
            { OperateResult.False, "IDS_SAMPLE_EDIT_START_FAIL" },
            { OperateResult.IsEditting, "IDS_SAMPLE_EDIT_START_FAIL" },
            { OperateResult.OutOfDate, "IDS_ERROR_NOT_NEW_NOTE" },
            { OperateResult.Audited, "IDS_FAIL" },
            { OperateResult.Unknown, "IDS_FAIL" },
            { OperateResult.CommFailedAfterAudit, "IDS_FAIL" },
            { OperateResult.AuditFailedUnfinished, "IDS_FAIL" },
            { OperateResult.InternalState, "IDS_FAIL" },
            { OperateResult.InvalidSample, "IDS_FAIL" },
            { OperateResult.Reported, "IDS_FAIL" },
        };

        /// <summary>
        /// Holds only Unknown and False. Any other result is absent and must not be read
        /// with the indexer.
        /// </summary>
        private static Dictionary<OperateResult, string> UnAuditOperateResultTipDiffMap = new Dictionary<OperateResult, string>()
        {
            { OperateResult.Unknown, "IDS_NOTE_CANCEL_VALIDATION_FAIL" },
            { OperateResult.False, "IDS_NOTE_UNDO_VALIDATION_FAIL" },
        };

        /// <summary>
        /// False maps to an empty key, unlike Unknown.
        /// </summary>
        private static Dictionary<OperateResult, string> SingleAuditOperateResultTipMap = new Dictionary<OperateResult, string>()
        {
            { OperateResult.Unknown, "IDS_FAIL" },
            { OperateResult.False, string.Empty },
        };

        /// <summary>
        /// Has no Unknown or False entry. Those two are listed only in the un-audit and
        /// single-audit tables above.
        /// </summary>
        private static Dictionary<OperateResult, string> CommonAuditOperateResultTipMap = new Dictionary<OperateResult, string>()
        {
            { OperateResult.NotExist, "IDS_NOTE_SAMPLE_WAS_DELETED" },
            { OperateResult.IsEditting, "IDS_NOTE_SAMPLE_EDITTING" },
            { OperateResult.InvalidSample, "IDS_INVALID_NOT_SUPPORT_MANUAL_AUDIT" },
            { OperateResult.OutOfDate, "IDS_ERROR_NOT_NEW_NOTE" },
            { OperateResult.CommFailedAfterAudit, "IDS_NOTE_AUTO_COMM_FAIL" },
            { OperateResult.Audited, "IDS_NOTE_SAMPLE_VALIDATED" },
        };

        /// <summary>
        /// NotExist is the only result that asks for a data refresh after the tip.
        /// True, already-audited and already-transmitted show nothing (TipShowType.None) and
        /// just clear.
        /// </summary>
        private static Dictionary<OperateResult, TipInfo> BatchAuditOperateResultTipMap = new Dictionary<OperateResult, TipInfo>()
        {
            { OperateResult.NotExist, new TipInfo("IDS_NOTE_SAMPLE_WAS_DELETED", TipShowType.MessageBoxDefault, ActionAfterTipShow.RefreshDisplaySamples) },
            { OperateResult.IsEditting, new TipInfo("IDS_NOTE_VALIDATION_FAIL_PARTLY", TipShowType.ShowTipsAtCursor, ActionAfterTipShow.None) },
            { OperateResult.InvalidSample, new TipInfo("IDS_INVALID_NOT_SUPPORT_MANUAL_AUDIT", TipShowType.ShowTipsAtCursor, ActionAfterTipShow.None) },
            { OperateResult.OutOfDate, new TipInfo("IDS_NOTE_VALIDATION_FAIL_PARTLY", TipShowType.ShowTipsAtCursor, ActionAfterTipShow.None) },
            { OperateResult.Unknown, new TipInfo("IDS_NOTE_VALIDATION_FAIL_PARTLY", TipShowType.ShowTipsAtCursor, ActionAfterTipShow.None) },
            { OperateResult.CommFailedAfterAudit, new TipInfo("IDS_NOTE_AUTO_COMM_FAIL_PARTLY", TipShowType.MessageBoxWarning, ActionAfterTipShow.None) },
            { OperateResult.AuditFailedUnfinished, new TipInfo("IDS_NOTE_BATCH_VALIDATE_NOT_FINISHED", TipShowType.MessageBoxWarning, ActionAfterTipShow.None) },
            { OperateResult.False, new TipInfo("IDS_NOTE_VALIDATION_FAIL_PARTLY", TipShowType.ShowTipsAtCursor, ActionAfterTipShow.None) },
            { OperateResult.True, new TipInfo(string.Empty, TipShowType.None, ActionAfterTipShow.None) },
            { OperateResult.Audited, new TipInfo(string.Empty, TipShowType.None, ActionAfterTipShow.None) },
            { OperateResult.Reported, new TipInfo(string.Empty, TipShowType.None, ActionAfterTipShow.None) },
        };

        /// <summary>
        /// Arguments alternate between key and value. None maps to an empty string, so a sample
        /// with no danger state yields no key, while Danger and General each have their own alert
        /// key.
        /// </summary>
        private static Dictionary<SampleTabDangerState, string> dangerStateIdsMap = CollectionAdditory.CreateDictionary<SampleTabDangerState, string>
            (SampleTabDangerState.None, "",
            SampleTabDangerState.Danger, "IDS_ALERT_SAMPLE_PANIC_STATE_PANIC",
            SampleTabDangerState.General, "IDS_ALERT_SAMPLE_PANIC_STATE_NORMAL");

        /// <summary>
        /// None again maps to an empty string. Fail and Warning choose the timeout and warning
        /// alert keys.
        /// </summary>
        private static Dictionary<SampleTabTATState, string> tatStateIdsMap = CollectionAdditory.CreateDictionary<SampleTabTATState, string>
            (SampleTabTATState.None, "",
            SampleTabTATState.Fail, "IDS_ALERT_SAMPLE_TAT_TIMEOUT",
            SampleTabTATState.Warning, "IDS_ALERT_SAMPLE_TAT_WARNING");

        /// <summary>
        /// Unlike None, which maps to an empty string, Routine has its own alert key, so routine
        /// samples still get text beside STAT and ASAP.
        /// </summary>
        private static Dictionary<SampleTabEmergencyState, string> emergencyStateIdsMap = CollectionAdditory.CreateDictionary<SampleTabEmergencyState, string>
            (SampleTabEmergencyState.None, "",
            SampleTabEmergencyState.STAT, "IDS_ALERT_SAMPLE_URGENT_STATE_STAT",
            SampleTabEmergencyState.ASAP, "IDS_ALERT_SAMPLE_URGENT_STATE_ASAP",
            SampleTabEmergencyState.Routine, "IDS_ALERT_SAMPLE_URGENT_STATE_ROUTINE");

        #endregion

        /// <summary>
        /// Only Warning and LostControl are listed. Every other QCPointControlStatus is absent
        /// from this table.
        /// </summary>
        private static Dictionary<QCPointControlStatus, string> OutOfControlStutusShowStrMap = CollectionAdditory.CreateDictionary<QCPointControlStatus, string>
            (QCPointControlStatus.Warning, "IDS_OUTOF_CONTROL_STATUS_WARNING",
            QCPointControlStatus.LostControl, "IDS_OUTOF_CONTROL_STATUS_LOST_CONTROL");
    }
}
