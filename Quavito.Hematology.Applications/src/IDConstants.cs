/*
 * Holds resource ids as string constants, each one's value spelled exactly like its own name, so
 * callers write a checked identifier instead of a string literal. The list is sorted by name,
 * which is why IDS_OPEN and IDS_CLOSE sit apart.
 */
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Resource ids of the texts that describe the LIS settings in the audit log.
    /// </summary>
    internal static class IDConstants
    {
        public const string IDS_CLOSE = "IDS_CLOSE";
        public const string IDS_COMMON_SECOND = "IDS_COMMON_SECOND";
        /// <summary>
        /// COMMNICATION is spelled the same way in the name and in the value. The value is the key
        /// text itself, so changing the value changes which key is looked up, while renaming only
        /// the constant does not.
        /// </summary>
        public const string IDS_GESETTING_COMMNICATION_HISTTRANS = "IDS_GESETTING_COMMNICATION_HISTTRANS";
        public const string IDS_GESETTING_COMMNICATION_IPADDRESS = "IDS_GESETTING_COMMNICATION_IPADDRESS";
        public const string IDS_GESETTING_COMMNICATION_PORT = "IDS_GESETTING_COMMNICATION_PORT";
        public const string IDS_GESETTING_COMMNICATION_SCATTERTRANS = "IDS_GESETTING_COMMNICATION_SCATTERTRANS";
        public const string IDS_LIS_SET_FILE_LABXPERT_RECEIVE = "IDS_LIS_SET_FILE_LABXPERT_RECEIVE";
        public const string IDS_LIS_SET_FILE_LABXPERT_SEND = "IDS_LIS_SET_FILE_LABXPERT_SEND";
        public const string IDS_LIS_SET_FILE_SHARING = "IDS_LIS_SET_FILE_SHARING";
        public const string IDS_OPEN = "IDS_OPEN";
        public const string IDS_PARAM_SMAER_VALIDATED_FLAG_STRING = "IDS_PARAM_SMAER_VALIDATED_FLAG_STRING";
        public const string IDS_SET_ACK_SYNCH = "IDS_SET_ACK_SYNCH";
        public const string IDS_SET_ACK_TIMEOUT = "IDS_SET_ACK_TIMEOUT";
        public const string IDS_SET_LABXPERT_AS_SERVER = "IDS_SET_LABXPERT_AS_SERVER";
        public const string IDS_SET_PRINTBITIMG_TRANS = "IDS_SET_PRINTBITIMG_TRANS";
        /// <summary>
        /// TYPR is kept as it stands, for the same reason: the value must stay as written.
        /// </summary>
        public const string IDS_SET_PROTOCOL_TYPR = "IDS_SET_PROTOCOL_TYPR";
        public const string IDS_SET_QC_SAMPLE_COMM = "IDS_SET_QC_SAMPLE_COMM";
    }
}
