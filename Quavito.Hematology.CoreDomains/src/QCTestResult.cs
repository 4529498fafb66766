/*
 * Holds one QC test: when it ran, who ran it, and the measured parameters. The full constructor
 * turns a null operator into an empty string and rejects null parameters. The parameterless
 * constructor keeps the field defaults: DateTime.MinValue, an empty operator and a new Parameters.
 * The property setters apply neither rule, so assigning null through them is not rejected.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public class QCTestResult
    {
        public QCTestResult()
        {
        }

        /// <summary>
        /// A missing operator is allowed and stored as an empty string, but missing parameters
        /// throw ArgumentNullException.
        /// </summary>
        public QCTestResult(
            DateTime srcTestTime,
            string srcOperater,
            Parameters srcParameters)
        {
            if (srcOperater == null)
            {
                srcOperater = string.Empty;
            }
            if (srcParameters == null)
            {
                throw new ArgumentNullException("srcParameters");
            }
            this.testTime = srcTestTime;
            this.operater = srcOperater;
            this.parameters = srcParameters;
        }

        public DateTime TestTime
        {
            get
            {
                return this.testTime;
            }
            set
            {
                this.testTime = value;
            }
        }

        public string Operater
        {
            get
            {
                return this.operater;
            }
            set
            {
                this.operater = value;
            }
        }

        public Parameters Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
            }
        }

        public override string ToString()
        {
            // Formats with the current culture, so the test time's text depends on the machine's
            // settings; the parameters are left out.
            return string.Format(CultureInfo.CurrentCulture, "QCTestResult(testTime={0}, operater={1})", this.testTime, this.operater);
        }

        private DateTime testTime = DateTime.MinValue;
        private string operater = string.Empty;
        private Parameters parameters = new Parameters();
    }
}
