/*
 * Protocol version table that starts empty and is filled only from outside through
 * SetProtocolVersion on the shared instance.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public class ProtocolVersionManageLISThirdParty:ProtocolVersionManageBase
    {
        static ProtocolVersionManageLISThirdParty instance = new ProtocolVersionManageLISThirdParty();
        public static ProtocolVersionManageLISThirdParty Instance
        {
            get
            {
                return instance;
            }
        }
        public ProtocolVersionManageLISThirdParty()
        {
        }

        public void SetProtocolVersion(Dictionary<string, string> dicVersionInfo)
        {
            // Clear empties the previous table object. After an earlier call, that object is the
            // dictionary that caller passed in.
            DicProtocolVersion.Clear();
            // The caller's dictionary becomes the table itself, so later edits the caller makes to
            // it show here.
            DicProtocolVersion = dicVersionInfo;
        }

        public override void LoadProtocolVersion()
        {
            
        }
    }
}
