/*
 * Attaches to a field of InstrumentType the serial and name strings, a related instrument and a
 * category; InstrumentTypeHelper.GetInstrumentGroup copies them into one InstrumentClassInfo for
 * each marked field.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class InstrumentClassifyAttribute : Attribute
    {
        private InstrumentType relateInstrument;
        private InstrumentCategory instrumentCategory;
        private string serialIds = string.Empty;
        private string ids = string.Empty;

        /// <summary>
        /// This overload leaves instrumentCategory at the enum's default value, which
        /// GetInstrumentGroup passes on unchanged.
        /// </summary>
        public InstrumentClassifyAttribute(string serialIds, string ids, InstrumentType relateInstrument)
        {
            this.serialIds = serialIds;
            this.ids = ids;
            this.relateInstrument = relateInstrument;
        }

        public InstrumentClassifyAttribute(string serialIds, string ids, InstrumentType relateInstrument, InstrumentCategory category)
        {
            this.serialIds = serialIds;
            this.ids = ids;
            this.relateInstrument = relateInstrument;
            this.instrumentCategory = category;
        }

        public string SerialIds
        {
            get { return serialIds; }
        }

        /// <summary>
        /// Returns the value passed as the ids constructor argument.
        /// </summary>
        public string NameIds
        {
            get { return ids; }
        }

        public InstrumentType RelateInstrument
        {
            get { return relateInstrument; }
        }

        public InstrumentCategory InstrumentCategory
        {
            get{ return this.instrumentCategory;}
        }
    }
}
