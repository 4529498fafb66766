/*
 * Exposes one shared CurlTool through Instance. It names curl.exe as the executable for ToolBase.
 * AddHelpOption passes the options list and "--help" to ToolBase.AddOption and returns what that
 * call returns.
 */
using System.Collections.Generic;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
    public class CurlTool : ToolBase
    {
        private CurlTool()
        {
        }

        private static CurlTool instance = new CurlTool();
        public static CurlTool Instance
        {
            get
            {
                return instance;
            }
        }

        public override string ExePath
        {
            get { return "curl.exe"; }
        }

        public List<string[]> AddHelpOption(List<string[]> options)
        {
            return AddOption(options, "--help");
        }
    }
}
