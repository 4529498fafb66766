/*
 * Internal attribute, usable only on fields, that tags a field with a TestType given to its
 * constructor and exposed read-only.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(System.AttributeTargets.Field)]
    class ParaNameAttribute : Attribute
    {
        TestType testType;

        public ParaNameAttribute(TestType srcTestType)
        {
            testType = srcTestType;
        }

        public TestType TestType
        {
            get
            {
                return testType;
            }
        }
    }
}
