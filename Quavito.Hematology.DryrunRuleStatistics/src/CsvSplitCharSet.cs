/*
 * Holds the two field separators, tab for dry-run files and comma for micro-check files;
 * SplitCsvData accepts either one in any line.
 */
namespace Quavito.Hematology.DryrunRuleStatistics
{
    public class CsvSplitCharSet
    {
        private static char dryrunCsvSplit = '\t';
        private static char microCheckCsvSplit = ',';
        public static char DryrunCsvSplit
        {
            get { return CsvSplitCharSet.dryrunCsvSplit; }
        }
        public static char MicroCheckCsvSplit
        {
            get { return CsvSplitCharSet.microCheckCsvSplit; }
        }
    }
}
