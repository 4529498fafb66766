/*
 * Provides one static routine that picks the most recently timed object from a sequence and
 * projects it to a result.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;

    using Quavito.Hematology.CommonTypes;

    internal class TestInfoAccessHelper
    {
        /// <summary>
        /// Any null argument returns null without calling anything. An item with no time never
        /// replaces the current pick, a timed item replaces an untimed one, and ties keep the
        /// earlier item.
        /// </summary>
        public static TTarget GetLatest<TSource, TTarget>(
            IEnumerable<TSource> sourceObjects,
            Func<TSource, bool> excluder,
            Func<TSource, DateTime?> analyzeTimeFetcher,
            Func<TSource, TTarget> targetFetcher)

            where TSource : class
            where TTarget : class
        {
            if (sourceObjects == null
                || excluder == null
                || analyzeTimeFetcher == null
                || targetFetcher == null)
            {
                return default(TTarget);
            }

            TSource latest = null;
            TSource firstObjectInSets = null;

            foreach (TSource obj in sourceObjects)
            {
                // Remembers the first item before exclusion is checked, so it is available as a
                // fallback even when it is itself excluded.
                firstObjectInSets = firstObjectInSets == null ? obj : firstObjectInSets;

                if (excluder(obj))
                {
                    continue;
                }

                if (latest == null)
                {
                    latest = obj;
                }
                else
                {
                    var latestTime = analyzeTimeFetcher(latest);
                    var objTime = analyzeTimeFetcher(obj);
                    // Example: with B at 09:00, C with no time and D at 10:00, C does not replace
                    // B, D does, and D is projected.
                    var update = objTime.HasValue && (!latestTime.HasValue || objTime.Value > latestTime.Value);
                    latest = update ? obj : latest;
                }                
            }

            // If every item was excluded, the first item is used anyway. If the sequence was
            // empty, targetFetcher receives null.
            latest = latest == null ? firstObjectInSets : latest;

            return targetFetcher(latest);
        }
    }
}
