using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    ///  InstrumentTypeChanged event args
    /// </summary>
    public class InstrumentTypeChangedEventArgs : EventArgs
    {

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentTypeChangedEventArgs"/> class.
        /// </summary>
        /// <param name="ivdName">The ivd name.</param>
        /// <param name="ivdSerialNo">The ivd serial no.</param>
        /// <param name="ivdInstrumentType">The instrument type.</param>
        public InstrumentTypeChangedEventArgs(string ivdName, string ivdSerialNo, InstrumentType ivdInstrumentType)
            : base()
        {
            // No argument is checked, so Name and SerialNo may be null. String.Format prints null
            // as empty text.
            this.name = ivdName;
            this.serialNo = ivdSerialNo;
            this.instrumentType = ivdInstrumentType;
        }
        #endregion
        #region fields:

        /// <summary>
        /// The name
        /// </summary>
        private string name;

        /// <summary>
        /// The serialNo
        /// </summary>
        private string serialNo;

        /// <summary>
        /// The instrument type
        /// </summary>
        private InstrumentType instrumentType;

        #endregion fields

        #region properties :

        /// <summary>
        /// Gets and Sets the Instrument Name
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            // All three properties are settable after construction, so a handler can change the
            // values that later handlers see.
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets and Sets SerialNo
        /// </summary>
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                this.serialNo = value;
            }
        }

        /// <summary>
        /// Gets and sets the instrument type
        /// </summary>
        public InstrumentType InstrumentType
        {
            get
            {
                return this.instrumentType;
            }
            set
            {
                this.instrumentType = value;
            }
        }

        #endregion properties

        #region methods :

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Formatted with the current culture for logging. The instrument type prints through
            // its own ToString.
            return String.Format(CultureInfo.CurrentCulture,
                "InstrumentTypeChangedEventArgs(name is {0}, serious is {1}, instrumenttype is {2})", this.name,
                this.serialNo, this.instrumentType);
        }

        #endregion

    }
}
