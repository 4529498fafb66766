/*
 * A WinForms Label that receives WM_COPYDATA messages and turns the string they carry into a
 * SampleLocateRequest event. The text is split on ", " into conditions. Pieces starting with
 * "order=" or "patientId=" supply the order and patient ids, and any other piece is ignored. The
 * event args always list BloodRoutine as the report type. SampleLocateArgs just holds the two ids
 * and the report list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class SampleLocateDetector : Label
    {
        const string OrderIdMark = "order=";
        const string PatientIdMark = "patientId=";
        const string LocateConditionConnectMark = ", ";
        const string LocateOrderId = "OrderId";
        const string LocatePatientId = "PatientId";

        public event EventHandler<SampleLocateArgs> SampleLocateRequest;

        public SampleLocateDetector()
        {
        }

        protected override void WndProc(ref Message m)
        {
            // Base handling runs first, so the label still processes every message normally.
            base.WndProc(ref m);
            if (m.Msg == InstrumentStatusHandler.WM_COPYDATA)
            {
                // Marshals lParam into the copy-data struct; its lpData field is the sent string.
                NativeMethods.CopyDataStruct received = (NativeMethods.CopyDataStruct)m.GetLParam(
                    typeof(NativeMethods.CopyDataStruct));  
                string receiveString = received.lpData;
                RaiseLocateSampleEvent(receiveString);
            }
        }
      
        private void RaiseLocateSampleEvent(string sampleLocateMsg)
        {
            if (string.IsNullOrEmpty(sampleLocateMsg))
                return;
            EventHandler<SampleLocateArgs> sampleLocateRequestEvent = this.SampleLocateRequest;
            SampleLocateArgs sampleLocateEventArgs = GenerateSampleLocateArgs(sampleLocateMsg);
            // Raised only when there is a subscriber and the message produced args.
            if (sampleLocateRequestEvent != null && sampleLocateEventArgs != null)
                this.SampleLocateRequest(this, sampleLocateEventArgs);
        }

        private SampleLocateArgs GenerateSampleLocateArgs(string sampleLocateMsg)
        {
            if (string.IsNullOrEmpty(sampleLocateMsg))
                return null;
            Dictionary<string, string> sampleLocateKeyValues = InterpretSampleLocateMsg(sampleLocateMsg);
            // A missing key gives an empty id, so "order=A1" alone yields SampleId "A1" and
            // PatientId "".
            string sampleId = sampleLocateKeyValues.ContainsKey(LocateOrderId) ? sampleLocateKeyValues[LocateOrderId] : string.Empty;
            string patientId = sampleLocateKeyValues.ContainsKey(LocatePatientId) ? sampleLocateKeyValues[LocatePatientId] : string.Empty;
            return new SampleLocateArgs(sampleId, patientId, new List<ReportType>() { ReportType.BloodRoutine });
        }

        private Dictionary<string, string> InterpretSampleLocateMsg(string sampleLocateMsg)
        {
            if (string.IsNullOrEmpty(sampleLocateMsg))
                return new Dictionary<string, string>();
            Dictionary<string, string> sampleKeyValues = new Dictionary<string, string>();
            // For example, "order=123, patientId=P9" splits into two pieces, giving OrderId "123"
            // and PatientId "P9". The prefix check is case-sensitive, and a repeated key is
            // overwritten by the later non-empty value.
            string []sampleLocateMsgPieces = sampleLocateMsg.Split(new string[] { LocateConditionConnectMark }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string locateMsgPiecePerCondition in sampleLocateMsgPieces)
            {
                if (locateMsgPiecePerCondition.StartsWith(OrderIdMark))
                {
                    // Replace removes every occurrence of the mark, not only the prefix, before
                    // trimming; an empty value is not stored.
                    string orderId = locateMsgPiecePerCondition.Replace(OrderIdMark, string.Empty).Trim();
                    if (!string.IsNullOrEmpty(orderId))
                        sampleKeyValues[LocateOrderId] = orderId;
                }
                else if (locateMsgPiecePerCondition.StartsWith(PatientIdMark))
                {
                    string patientId = locateMsgPiecePerCondition.Replace(PatientIdMark, string.Empty).Trim();
                    if (!string.IsNullOrEmpty(patientId))
                        sampleKeyValues[LocatePatientId] = patientId;
                }
            }
            return sampleKeyValues;
        }
      
    }

    public class SampleLocateArgs : EventArgs
    {
        private string sampleId = string.Empty;
        private string patientId = string.Empty;
        private List<ReportType> validateReportTypes = new List<ReportType>();
      
        /// <summary>
        /// The constructor overwrites the empty defaults with the passed values, which may be null.
        /// </summary>
        public SampleLocateArgs(string sampleId, string patientId, List<ReportType> validateReportTypes)
        { 
            this.SampleId = sampleId;
            this.PatientId = patientId;
            this.ValidateReportTypes = validateReportTypes;
        }

        public string SampleId
        {
            get { return this.sampleId; }
            set { this.sampleId = value; }
        }

        public string PatientId
        {
            get { return this.patientId; }
            set { this.patientId = value; }
        }

        public List<ReportType> ValidateReportTypes
        {
            get { return this.validateReportTypes; }
            set { this.validateReportTypes = value; }
        }
    }
}
