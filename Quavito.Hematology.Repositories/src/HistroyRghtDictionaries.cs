/*
 * ProjectTypeAttribute tags fields of ProjectType with the test types they contain. TestTypeHelper
 * reads these tags once, when the class is first used, into a static dictionary. GetProjectType
 * then scans the dictionary for a tag listing the given test type.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.Repositories
{
    [AttributeUsage(AttributeTargets.Field)]
    class ProjectTypeAttribute : Attribute
    {
        private TestType[] containedTestTypes;

        public TestType[] ContainedTestTypes
        {
            get { return this.containedTestTypes; }
        }

        public ProjectTypeAttribute(TestType[] srcTestTypeList)
        {
            this.containedTestTypes = srcTestTypeList;
        }
    }

    static class TestTypeHelper
    {
        static Dictionary<ProjectType, ProjectTypeAttribute> attributes = ReflectionHelper.ReadStaticAttributes<ProjectType, ProjectTypeAttribute>(typeof(ProjectType));

        internal static ProjectType GetProjectType(this TestType testType)
        {
            foreach (var pair in attributes)
            {
                if (pair.Value != null && pair.Value.ContainedTestTypes != null && pair.Value.ContainedTestTypes.Contains(testType))
                {
                    return pair.Key;
                }
            }
            // This is also returned when the type is untagged or the dictionary is empty; if a
            // test type is listed under several fields, the dictionary's enumeration order decides
            // the match.
            return ProjectType.Invalid;
        }
    }
}
