/*
 * Shared string constants for a file-based transfer: two internal directory names, two ini file
 * names, the key names for the directories and states, and the ON and OFF state values.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public static class FileTransferProxyWords 
    {
        #region properties
        public const string Cal2LisDir = "Cal2Lis_Internal";

        public const string Lis2CalDir = "Lis2Cal_Internal";

        public const string DirectoryFile = "ProtocolDir.ini";

        public const string LisStateFile = "LisState.ini";

        public const string Cal2LisDirKey = "Cal2Lis";

        public const string Lis2CalDirKey = "Lis2Cal";

        public const string Cal2LisStateKey = "Cal2LisState";

        public const string Lis2CalStateKey  = "Lis2CalState";

        public const string LisOn = "ON";

        public const string LisOff = "OFF";
        #endregion properties
    }
}
