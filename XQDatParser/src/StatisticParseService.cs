/*
 * Tries the known file formats in turn and returns the first successful statistics parse; encoding
 * always uses the common format.
 */
using System.Linq.Expressions;
 
namespace XQDatParser
{
    /// <summary>
    /// 仅起到 based parsers* 作用
    /// </summary>
    public static class StatisticParseService
    {
        public static bool ParseStatistic(byte[] data, out SampleStatisticsInfo statInfo)
        {
            bool isParsed = false;

            statInfo = null;

            // Order matters: CommonParser is tried first and BC53CRPParser only if it fails; each
            // attempt reassigns statInfo, so after three failures it holds whatever
            // OriginDatParser set.
            if (CommonParser.ParseStatistic(data, out statInfo))
            {
                isParsed = true;
            }
            else if (BC53CRPParser.ParseStatistic(data, out statInfo))
            {
                isParsed = true;
            }
            else if (OriginDatParser.ParseStatistic(data, out statInfo))
            {
                isParsed = true;
            }
            return isParsed;
        }      
   
        public static bool EncodeStatistic(SampleStatisticsInfo statInfo, string fileName)
        {
            return CommonParser.EncodeStatistic(statInfo, fileName);
        }
    }
}
