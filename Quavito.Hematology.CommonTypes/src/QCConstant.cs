using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Xml.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    public static class QCConstant
    {
        //
        // Maximum points count of LJGraph.
        //
        public const int LJMaxPointCount = 372;

        //
        // Maximum file no.
        //
        public const int LJMaxFileNo = 100;

        //
        //Maximum file no of A1c.
        //
        public const int A1cLJMaxFileNo = 12;

        //
        //Maximum points count of XBGraph.
        //
        public const int XBMaxPointCount = 500;

        /// <summary>
        /// Static fields rather than consts, so callers read the current value at run time and any
        /// code may reassign it.
        /// </summary>
        public static int XBMinNumber = 20;

        public static int XBMaxNumber = 200;

    }
}
