namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// Provide language and sort Id.
    /// Hex for LCID (locale id) is generated of the form: 0xSS00LLLL, 
    /// where:
    /// SS represents the ID of the sorting table 
    /// LLLL is unique for each language (the low word of the Lcid).
    /// </summary>
    /// <example>If Russian's LCID is 0x00000419, there is only one sort order so the sort order occupies the most-significant byte. 
    /// In Korean, LCID of 0x00040412 specifies the dictionary sort order; 
    /// the LCID of 0x00140412 specifies the syllabic sort order.
    /// </example>
    public struct Lcid
    {
        private int lcid;
        #region Constructor
        public Lcid(int srcLcid)
        {
            lcid = srcLcid;
        }
        #endregion

        #region Properties

        /// <summary>
        /// zero Lcid
        /// </summary>
        public static Lcid Empty
        {
            get
            {
                // The zero value, the same as default(Lcid).
                return new Lcid(0);
            }
        }

        /// <summary>
        /// As described, Ushort for LanguageId is generated of low word(2 bytes) of Lcid(4 bytes)
        /// </summary>
        public UInt16 LanguageId
        {
            // Takes the low 16 bits. Example: 0x00040412 gives 0x0412.
            get { return (UInt16)(this.lcid & 0x0000FFFF /*LanguageIdPart*/); }
        }

        /// <summary>
        /// As described, UInt16 for SortId
        /// </summary>
        public UInt16 SortId
        {
            // Only bits 16 to 19 are kept. Example: 0x00040412 gives 4.
            get { return (UInt16)((this.lcid & 0x000F0000 /*SortIdPart*/) >> 16); }
        }

        public int LcidValue
        {
            get { return this.lcid; }
            set { this.lcid = value; }
        }

        #endregion

        #region Equality and inequality operators

        public static bool operator ==(Lcid left, Lcid right)
        {
            // Equality compares the whole value, so the same language with a different sort order
            // is not equal.
            return left.lcid == right.lcid;
        }
        public static bool operator !=(Lcid left, Lcid right)
        {
            return (!(left == right));
        }
        public override bool Equals(object obj)
        {
            return obj is Lcid && this == (Lcid)obj;
        }
        public override int GetHashCode()
        {
            // The hash is the raw value, consistent with ==.
            return this.lcid;
        }

        #endregion

    }
}
