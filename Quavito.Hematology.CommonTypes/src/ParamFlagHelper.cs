using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// å®ä¹æ åä½æä½çæ©å±ç±»ï¼ç®åæ é®é¢
    /// </summary>
    public static class ParamFlagHelper
    {
        /// <summary>
        /// åºéº¦é¡¿è¿ä¼ç½¡å¯æä½ä¸­çä¸ç¸ååç
        /// </summary>
        public static ParamFlag Filter(this ParamFlag origin, ParamFlag mask)
        {
           // Clears every bit set in mask and keeps the rest. For example, origin 1011 with mask
           // 0010 gives 1001.
           return origin & ~mask;
        }
    }
}
