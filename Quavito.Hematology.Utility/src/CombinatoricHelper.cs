/*
 * Builds every ordering of the indices 0 to count-1 by growing partial sequences one position per
 * round, each round appending every index the sequence does not hold yet.
 */
namespace Quavito.Hematology.Utility
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// 组合算法助手类.
    /// </summary>
    public static class CombinatoricHelper
    {
        /// <summary>
        /// 排列算法.
        /// </summary>
        /// <param name="count">count递归次数等于item.count(自由元素的数量).</param>
        /// <returns>数组.</returns>
        public static IEnumerable<IList<int>> Permutation(int count)
        {
            if (count < 0) throw new ArgumentOutOfRangeException("count");
            IEnumerable<IList<int>> result = null;

            // get the indice seq:order  of range:[0,count)
            IEnumerable<int> indiceSeq = Enumerable.Range(0, count);

            // For count 3, round one gives [0],[1],[2] and two more rounds extend each to 3·2·1 =
            // 6 sequences; count 0 skips the loop and returns null.
            for (int i = 0; i < count; i++)
            {
                if (result == null)
                {
                    result = from x in indiceSeq select new int[] { x };
                }
                else
                {
                    result = from l in result
                             from x in indiceSeq.Except(l)
                             select new List<int>(l).Concat(new[] { x }).ToList();
                }
            }

            return result;
        }
    }
}
