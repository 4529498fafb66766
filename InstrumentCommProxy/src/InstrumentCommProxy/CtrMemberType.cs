/*
 * Enumerates member kinds as explicit integer codes, numbered contiguously from 0 to 19 without
 * gaps or duplicates.
 */
namespace InstrumentCommProxy
{
    enum CtrMemberType
    {
        CtrMemType_Instrument = 0,
        CtrMemType_Patient = 1,
        CtrMemType_Sample = 2,
        CtrMemType_params = 3,

        // Cytogram
        CtrMemType_WbcBin = 4,
        CtrMemType_RbcBin = 5,
        CtrMemType_PltBin = 6,
        CtrMemType_EosBin = 7,
        CtrMemType_WbcBmp = 8,
        CtrMemType_RbcBmp = 9,
        CtrMemType_PltBmp = 10,
        CtrMemType_EosBmp = 11,

        /// <summary>
        /// A second cytogram block resumes at 12 and lists three Bin codes before their Bmp
        /// counterparts, as the first block does with four.
        /// </summary>
        CtrMemType_DiffBin = 12,
        CtrMemType_BasoBin = 13,
        CtrMemType_RetBin = 14,
        CtrMemType_DiffBmp = 15,
        CtrMemType_BasoBmp = 16,
        CtrMemType_RetBmp = 17,

        // alert
        CtrMemType_AbnAlert = 18,
        CtrMemType_HistAlert = 19
    }
}
