/*
 * Carries a consistency group and a consistency sample together as one mutable state object, with
 * a ToString that prints both for logging.
 */
using System.Globalization;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    public class PrepareConsistencySampleState
    {
        private IConsistencyGroup group;
        private IConsistencySample consistencySample;

        public IConsistencyGroup Group
        {
            get { return group; }
            set { group = value; }
        }

        public IConsistencySample ConsistencySample
        {
            get { return consistencySample; }
            set { consistencySample = value; }
        }

        /// <summary>
        /// Formats with the current culture, and a null member appears as empty text in the output.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "PrepareConsistencySampleState(consistencySample={0}, group={1})",
                                 consistencySample,
                                 group);
        }
    }
}
