using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// A Instrument Serial have many instrument.
    ///     We can check whether a InstrumentType belongs to the serial.
    /// </summary>
    public class InstrumentSerial
    {
        #region Private Fields
        /// <summary>
        /// A serial's instruments are its own list plus those of every child, at any depth. One
        /// child object may belong to several parents.
        /// </summary>
        private InstrumentSerialAlias alias;
        private List<InstrumentSerial> children;
        private List<InstrumentType> instruments;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the InstrumentSerials class
        /// </summary>
        /// <param name="srcAlias">Alias of this serial</param>
        /// <param name="children">Child serials of this serial</param>
        /// <param name="instruments">Instruments owned by this serial</param>
        public InstrumentSerial(InstrumentSerialAlias srcAlias, List<InstrumentSerial> children, List<InstrumentType> instruments)
        {
            // Both lists are kept by reference, not copied. Later changes the caller makes to them
            // show through here, and Children hands out the same list.
            if (children == null)
            {
                throw new ArgumentNullException("children");
            }

            if (instruments == null)
            {
                throw new ArgumentNullException("instruments");
            }

            this.alias = srcAlias;
            this.children = children;
            this.instruments = instruments;
        }
        #endregion

        #region Public Properties
        public InstrumentSerialAlias Alias
        {
            get
            {
                return this.alias;
            }
        }

        /// <summary>
        /// 所有子系列。
        /// </summary>
        public List<InstrumentSerial> Children
        {
            get
            {
                return this.children;
            }
        }

        /// <summary>
        /// 子系列或本系列下的所有仪器。
        /// </summary>
        public List<InstrumentType> Instruments
        {
            get
            {
                // Recurses through children with no visited set, so the child graph must have no
                // cycle. Child instruments come first and own instruments last. Distinct keeps the
                // first occurrence, and each call builds a new list.
                List<InstrumentType> results = new List<InstrumentType>();
                this.children.ForEach(c => results.AddRange(c.Instruments));
                results.AddRange(this.instruments);

                return results.Distinct().ToList();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Judge whether a kind of instrument belongs to this serial.
        /// </summary>
        /// <param name="instrument">A kind of instrument</param>
        public bool HasInstrument(InstrumentType instrument)
        {
            // Checks the own list before recursing and stops at the first match. A null entry in
            // children throws here.
            if (this.instruments.Contains(instrument))
            {
                return true;
            }

            if (this.children.Any(c => c.HasInstrument(instrument)))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
