/*
 * Holds the outcome of a QC control-status calculation: one lost-rule code for the whole
 * calculation and a status for each point. IsLostControl is not stored. It is worked out on every
 * read by passing the code through QCLostRules.GetLostControlCode, so it always follows the
 * current LostControlCode.
 */
using System.Collections.Generic;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public class QCCalculateControlStatusResult
    {
        private QCLostRuleCode lostControlCode;

        public bool IsLostControl
        {
            get
            {
                // True when the code that QCLostRules.GetLostControlCode returns for the stored
                // value is anything other than QCLostRuleCode.None.
                return QCLostRules.GetLostControlCode(lostControlCode)!= QCLostRuleCode.None;
            }
        }

        public QCLostRuleCode LostControlCode
        {
            get
            {
                return this.lostControlCode;
            }
            set
            {
                this.lostControlCode = value;
            }
        }

        public Dictionary<IQCPoint, QCPointControlStatus> InControlStatus
        {
            get
            {
                return this.incontrolStatus;
            }
            set
            {
                this.incontrolStatus = value;
            }
        }
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "QCCalculateControlStatusResult(lostControlCode={0})", lostControlCode);
        }

        /// <summary>
        /// Starts empty, but the setter accepts any dictionary, including null.
        /// </summary>
        private Dictionary<IQCPoint, QCPointControlStatus> incontrolStatus = new Dictionary<IQCPoint, QCPointControlStatus>();
    }
}
