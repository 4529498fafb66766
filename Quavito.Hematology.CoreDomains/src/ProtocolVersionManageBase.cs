/*
 * Base for protocol version tables that map a version string to a name. The base constructor calls
 * the subclass's LoadProtocolVersion before the subclass constructor body runs.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public abstract class ProtocolVersionManageBase
    {     
        private Dictionary<string, string> dicProtocolVersion = new Dictionary<string, string>();
        public Dictionary<string, string> DicProtocolVersion
        {
            get { return dicProtocolVersion; }
            set { dicProtocolVersion = value; }
        }

        public ProtocolVersionManageBase()
        {
            LoadProtocolVersion();
        }

        public abstract void LoadProtocolVersion();   
    }
}
