/*
 * SampleModifiedInfo extends DiffBase with a test table name, fixed at construction, and a list of
 * test IDs to delete. The list is created once and returned by reference, so callers add to it
 * directly.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.Repositories
{
    public class SampleModifiedInfo : DiffBase
    {
        private List<string> deleteTestID = new List<string>();
        private string testTable = string.Empty;

        public SampleModifiedInfo(string testTableName)
        {
            this.testTable = testTableName;
        }
        public string TestTable
        {
            get
            {
                return this.testTable;
            }
        }
        public List<string> DeleteTestID
        {
            get
            {
                return this.deleteTestID;
            }
        }
    }
}
