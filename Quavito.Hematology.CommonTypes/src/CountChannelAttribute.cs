/*
 * Attaches to a mode field the counting channels that mode uses, which AnalyzeModeWords reads into
 * its mode-to-channels map. The constructor rejects null, so CountChannels is never null, though
 * an empty array is accepted.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    internal class CountChannelAttribute : Attribute
    {
        CountChannelType[] countChannels = new CountChannelType[0];

        public CountChannelAttribute(CountChannelType[] srcCountChannels)
        {
            if (srcCountChannels == null)
            {
                throw new ArgumentNullException("srcCountChannels");
            }

            countChannels = srcCountChannels;
        }

        public CountChannelType[] CountChannels
        {
            get
            {
                return countChannels;
            }
        }
    }
}
